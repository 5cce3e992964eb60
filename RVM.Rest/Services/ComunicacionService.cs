/*
 * Reads, deletes and inserts communication rows through the local service by posting a JSON array
 * to the address taken from Configs. Each method opens its own WebClient, sets the same user-agent
 * and JSON content type, serializes its body with Json.NET and calls UploadString, which sends a
 * POST. Reads filter on Active equal to "1" and unwrap the data list of the returned root object;
 * writes discard the response body. No state is kept between calls, and every exception is caught
 * inside the method.
 */
using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the communication rows on the local JSON service, the queue that
    /// WSToEventParser reads and writes; failures are swallowed.
    /// </summary>
    public class ComunicacionService
    {
        /// <summary>
        /// Returns the active rows, or an empty list on failure.
        /// </summary>
        public List<Comunicacion> GetComunicacionMensajes()
        {
            List<Filters> filtersArray = new List<Filters>();
            // The filter value is the string "1", not a number, the same form the other services
            // in this document use for the Active flag.
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Comunicacion> listaComunicacion = new List<Comunicacion>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ComunicacionSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootComunicacion = Newtonsoft.Json.JsonConvert.DeserializeObject<RootComunicacion>(response);
                    // If the body deserializes to null, reading data throws into the catch below,
                    // so the caller still gets the empty list made above; otherwise data is
                    // returned as sent.
                    listaComunicacion = myRootComunicacion.data;
                }
            }
            catch (Exception ex)
            {
            }

            // An empty list means either no active rows or a failed request; the caller cannot
            // tell which.
            return listaComunicacion;
        }

        /// <summary>
        /// Only the ID of each row is sent, flagged with delete = 1.
        /// </summary>
        public void DeleteComunicacionMensajes(List<Comunicacion> CurrentComunicacion)
        {
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            // An empty input still posts an empty array, and a row listed twice is sent twice.
            foreach (var C in CurrentComunicacion)
            {
                filtersArray.Add(new DeleteFilters { id = C.ID, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ComunicacionDelete;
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

        /// <summary>
        /// Writes one active communication row per message, keyed by the message's dictionary ID
        /// and stamped with the current time.
        /// </summary>
        public void SetMensajes(List<Mensaje> Mensajes)
        {
            List<InsertableComunicacion> list = new List<InsertableComunicacion>();
            foreach (var M in Mensajes)
            {
                // Each row calls DateTime.Now, so rows in one batch can carry different seconds if
                // the loop crosses a second boundary; the format is local time with a 24-hour
                // clock.
                list.Add(new InsertableComunicacion
                {
                    FK_Mensaje = M.ID,
                    FK_Sentido = M.FK_Sentido,
                    InformacionAdicional = M.InformacionAdicional,
                    Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    Active = 1
                });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ComunicacionInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(list);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
