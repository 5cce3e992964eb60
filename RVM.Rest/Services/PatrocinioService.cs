/*
 * Reads and writes sponsor records by POSTing JSON to endpoints taken from Configs. The two
 * readers send a one-filter array asking for Active = 1 and unwrap the data list from the reply.
 * The delete sends one id/delete pair per sponsor, and the insert sends the list as it stands.
 * Each method opens its own WebClient and keeps nothing between calls, so they share no state and
 * need no call order. Exceptions thrown while sending or parsing are caught and dropped: a failed
 * read returns an empty list, and a failed write returns as if it had worked.
 */
using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the sponsors: read from the remote JSON service and kept on the local one;
    /// failures are swallowed.
    /// </summary>
    public class PatrocinioService
    {
        /// <summary>
        /// Returns the active remote sponsors, or an empty list on failure.
        /// </summary>
        public List<Patrocinador> GetPatrocinadorRemoto()
        {
            // The request body is a JSON array holding this single filter, so only rows whose
            // Active field equals 1 are asked for.
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            // Created before the try so that it is what comes back when the request or the parsing
            // throws.
            List<Patrocinador> listaPatrocinadores = new List<Patrocinador>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PatrocinadorRemoteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    // UploadString without a method argument sends a POST and returns the reply
                    // body. An HTTP error status or a network failure throws WebException, which
                    // ends in the empty catch below.
                    var response = wc.UploadString(url, json);
                    // An empty reply deserializes to null, and reading data from it then throws
                    // NullReferenceException. That is caught as well, leaving the empty list.
                    var myRootPatrocinador = Newtonsoft.Json.JsonConvert.DeserializeObject<RootPatrocinador>(response);
                    listaPatrocinadores = myRootPatrocinador.data;
                }
            }
            catch (Exception ex)
            {
            }

            return listaPatrocinadores;
        }

        /// <summary>
        /// Returns the active local sponsors, or an empty list on failure.
        /// </summary>
        public List<Patrocinador> GetPatrocinios()
        {
            // Same request as GetPatrocinadorRemoto; only the URL differs,
            // Configs.PatrocinadorSelect instead of PatrocinadorRemoteSelect.
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Patrocinador> listaPatrocinadores = new List<Patrocinador>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PatrocinadorSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootPatrocinador = Newtonsoft.Json.JsonConvert.DeserializeObject<RootPatrocinador>(response);
                    listaPatrocinadores = myRootPatrocinador.data;
                }
            }
            catch (Exception ex)
            {
            }

            return listaPatrocinadores;
        }

        /// <summary>
        /// Only the id of each sponsor is sent, flagged with delete = 1.
        /// </summary>
        public void DeletePatrocinadores(List<Patrocinador> CurrentPatrocinadores)
        {
            // A null list throws at the foreach, which is outside the try, so that error reaches
            // the caller; an empty list posts an empty array.
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            foreach (var P in CurrentPatrocinadores)
            {
                // Example: sponsors with ids s1 and s2 give two entries, id s1 and id s2, each
                // with delete set to 1.
                filtersArray.Add(new DeleteFilters { id = P.id, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PatrocinadorDelete;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    // The reply is not examined, so the method returns normally whenever the HTTP
                    // exchange itself succeeds.
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Posts the whole list to the local insert endpoint in one request.
        /// </summary>
        public void InsertPatrociniosList(List<Patrocinador> PatrocinadorList)
        {
            // Nothing is filtered or split: all sponsors go in one array in one POST. Any
            // exception is dropped, so the caller cannot tell whether the insert happened.
            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PatrocinadorInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(PatrocinadorList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
