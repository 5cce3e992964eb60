/*
 * Fetches the active message definitions from the local service by posting a single filter, Active
 * equal to "1", and unwrapping the data list of the response; the caller gets an empty list
 * whenever the request or the parsing throws.
 */
using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the message dictionary on the local JSON service.
    /// </summary>
    public class MensajeService
    {
        /// <summary>
        /// Returns the active message definitions, or an empty list on failure.
        /// </summary>
        public List<Mensaje> GetMensajes()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Mensaje> listaMensajes = new List<Mensaje>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MensajeSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootMensajes = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMensajes>(response);
                    // A null root makes this line throw into the catch, leaving the empty list
                    // from above; a root whose data is null passes null through.
                    listaMensajes = myRootMensajes.data;
                }
            }
            catch (Exception ex)
            {
            }

            return listaMensajes;
        }
    }
}
