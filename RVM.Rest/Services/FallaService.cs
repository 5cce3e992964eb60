using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the fault records: they are written and read on the local JSON service and
    /// uploaded to the remote one; failures are swallowed.
    /// </summary>
    public class FallaService
    {
        /// <summary>
        /// Wraps the single record in a list because the insert endpoint expects a JSON array.
        /// </summary>
        public void SetFalla(Falla newFalla)
        {
            List<Falla> list = new List<Falla>();
            list.Add(newFalla);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.FallaInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(list);
                    var x = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the active local faults, or an empty list on failure.
        /// </summary>
        public List<Falla> GetFallas()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Falla> listaFallas = new List<Falla>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.FallaSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootFallas = Newtonsoft.Json.JsonConvert.DeserializeObject<RootFallas>(response);
                    listaFallas = myRootFallas.data;
                }
            }
            catch (Exception ex)
            {
            }

            return listaFallas;
        }

        /// <summary>
        /// Sends the whole list as one JSON array to the remote insert endpoint; returns false when
        /// the insert failed.
        /// </summary>
        public bool InsertRemoteFallas(List<Falla> newFallas)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.FallaRemoteInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(newFallas);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the id of each record is sent, flagged with delete = 1.
        /// </summary>
        public void DeleteFallas(List<Falla> CurrentFallas)
        {
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            foreach (var F in CurrentFallas)
            {
                filtersArray.Add(new DeleteFilters { id = F.id, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.FallaDelete;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
