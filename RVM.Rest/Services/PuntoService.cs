using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the point records on the local JSON service; every call is a synchronous POST
    /// with a JSON body, and every failure is swallowed; the inserts report it as false.
    /// </summary>
    public class PuntoService
    {
        /// <summary>
        /// Wraps the single record in a list because the insert endpoint is posted a JSON array,
        /// e.g. [{...}]. Returns false when the insert failed.
        /// </summary>
        public bool SetPuntos(InsertablePunto newPunto)
        {
            List<InsertablePunto> list = new List<InsertablePunto>();
            list.Add(newPunto);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PuntosInsert;
                    // Every service in this library sends this same fixed user-agent string.
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(list);
                    var x = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks only for rows whose Active field equals "1". On any error the empty list created
        /// above the request is returned, so "no points" and "request failed" look the same.
        /// </summary>
        public List<Punto> GetPuntos()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Punto> listaPuntos = new List<Punto>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PuntosSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootPuntos = Newtonsoft.Json.JsonConvert.DeserializeObject<RootPuntos>(response);
                    // If the response has no data array this assigns null, and null is what the
                    // caller gets back.
                    listaPuntos = myRootPuntos.data;
                }
            }
            catch (Exception ex)
            {
            }

            return listaPuntos;
        }

        /// <summary>
        /// Sends the whole list as one JSON array to the remote insert endpoint; an empty list is
        /// still posted as []. Returns false when the insert failed.
        /// </summary>
        public bool InsertRemotePuntos(List<Punto> newPuntos)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PuntosRemoteInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(newPuntos);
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
        /// Builds one entry of {id, delete = 1} for each record, so only the ids of the records are
        /// used. Throws before the try block if the list is null.
        /// </summary>
        public void DeletePuntos(List<Punto> CurrentPuntos)
        {
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            foreach (var P in CurrentPuntos)
            {
                filtersArray.Add(new DeleteFilters { id = P.id, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.PuntosDelete;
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
