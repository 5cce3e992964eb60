using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the machine records on the remote JSON service.
    /// </summary>
    public class MaquinaService
    {
        /// <summary>
        /// Looks the machine up by id; a miss or a failure gives an empty Maquina.
        /// </summary>
        public Maquina GetMaquina(string id)
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "id", FilterOperator = "=", FilterValue = id };
            filtersArray.Add(authFilter);

            Maquina maquina = new Maquina();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MaquinaRemoteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootMaquina = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMaquina>(response);
                    maquina = myRootMaquina.data.FirstOrDefault() ?? new Maquina();
                }
            }
            catch (Exception ex)
            {
            }

            return maquina;
        }

        /// <summary>
        /// The update endpoint takes an array, so the single record is wrapped in a list.
        /// </summary>
        public void UpdateMaquina(Maquina NewMaquina)
        {
            List<Maquina> MaquinaList = new List<Maquina>();
            MaquinaList.Add(NewMaquina);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MaquinaRemoteUpdate;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(MaquinaList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
