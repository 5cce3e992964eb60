using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the maintenance tasks on the remote JSON service.
    /// </summary>
    public class MantenimientoService
    {
        /// <summary>
        /// Wraps the single task in a list because the insert endpoint expects a JSON array.
        /// </summary>
        public void InsertRemoteMantenimiento(Mantenimiento newMantenimiento)
        {
            List<Mantenimiento> list = new List<Mantenimiento>();
            list.Add(newMantenimiento);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MantenimientoRemoteInsert;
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
