using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the scanned material: read and deleted on the local JSON service, uploaded to
    /// the remote one; failures are swallowed.
    /// </summary>
    public class MaterialService
    {
        /// <summary>
        /// Returns the active local material, or an empty list on failure.
        /// </summary>
        public List<Material> GetMaterials()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Material> listaMaterial = new List<Material>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MaterialSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootMaterial = Newtonsoft.Json.JsonConvert.DeserializeObject<RootMaterial>(response);
                    listaMaterial = myRootMaterial.data;
                }
            }
            catch (Exception ex)
            {
            }

            return listaMaterial;
        }

        /// <summary>
        /// Sends the whole list as one JSON array to the remote insert endpoint; returns false when
        /// the insert failed.
        /// </summary>
        public bool InsertRemoteMaterial(List<Material> newMaterials)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MaterialRemoteInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(newMaterials);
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
        public void DeleteMaterials(List<Material> CurrentMaterials)
        {
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            foreach (var M in CurrentMaterials)
            {
                filtersArray.Add(new DeleteFilters { id = M.id, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.MaterialDelete;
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
