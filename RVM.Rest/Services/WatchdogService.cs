/*
 * Reads and writes the watchdog record of a JSON service through synchronous WebClient POSTs with
 * Newtonsoft.Json bodies. GetWatchdog filters on Active equal to "1" and keeps the first result;
 * UpdateWatchdog posts one record wrapped in an array. Neither call rethrows, so failures are
 * silent to the caller.
 */
using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace RVM.Rest.Services
{
    public class WatchdogService
    {
        /// <summary>
        /// Can return null: FirstOrDefault on an empty data array overwrites the default Watchdog
        /// created before the request. On an exception the default Watchdog is returned instead.
        /// </summary>
        public Watchdog GetWatchdog()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            Watchdog watchdog = new Watchdog();

            try
            {

                using (WebClient wc = new WebClient())
                {
                    var url = Configs.WatchdogSelectEndPoint;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootWatchdog = Newtonsoft.Json.JsonConvert.DeserializeObject<RootWatchDog>(response);
                    // With several active rows, the first in response order wins; a null data
                    // field throws inside the try, which gives back the default Watchdog.
                    watchdog = myRootWatchdog.data.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
            }

            return watchdog;
        }

        /// <summary>
        /// Returns nothing and discards both the reply and any exception, so callers cannot tell
        /// whether the update reached the service.
        /// </summary>
        public void UpdateWatchdog(Watchdog NewWatchdog)
        {
            // The record is wrapped in a one-element list so the body is a JSON array, the same
            // shape the insert calls send.
            List<Watchdog> WatchdogList = new List<Watchdog>();
            WatchdogList.Add(NewWatchdog);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.WatchdogUpdateEndPoint;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(WatchdogList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }

        }
    }
}
