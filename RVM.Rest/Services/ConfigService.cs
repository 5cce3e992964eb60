using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the machine's configuration row on the local JSON service.
    /// </summary>
    public class ConfigService
    {
        /// <summary>
        /// Returns the first active configuration row; a miss or a failure gives an empty Config.
        /// </summary>
        public Config GetConfig()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            Config config = new Config();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ConfigSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<RootConfig>(response);
                    config = myRootConfig.data.FirstOrDefault() ?? new Config();
                }
            }
            catch (Exception ex)
            {
            }

            return config;
        }

        /// <summary>
        /// The update endpoint takes an array, so the single record is wrapped in a list.
        /// </summary>
        public void UpdateConfig(Config NewConfig)
        {
            List<Config> ConfigList = new List<Config>();
            ConfigList.Add(NewConfig);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ConfigUpdate;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ConfigList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
