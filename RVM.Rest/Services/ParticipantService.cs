/*
 * Reads and writes participant rows on both the local and the remote service, choosing the address
 * from Configs in each method. Every method builds its own JSON array body, posts it through a
 * fresh WebClient with the same user-agent and JSON content type, and either unwraps the data list
 * of the response or ignores it. Lookups by id send one filter on "id" and keep the first returned
 * row; list reads filter on "active". Single-record inserts and updates wrap the record in a
 * one-element list to share the array format of the list methods. Exceptions never reach the
 * caller.
 */
using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for the participants on the local and the remote JSON services; failures are
    /// swallowed.
    /// </summary>
    public class ParticipantService
    {
        /// <summary>
        /// Looks a local participant up by id; a miss or a failure gives an empty Participante.
        /// </summary>
        public Participante GetParticipant(string id)
        {
            List<Filters> filtersArray = new List<Filters>();
            // The id string goes straight into the filter value without any check; a null id is
            // sent as a null value.
            Filters authFilter = new Filters { FilterField = "id", FilterOperator = "=", FilterValue = id };
            filtersArray.Add(authFilter);

            // This blank instance is what callers get on a failure, so an empty Participante
            // signals both a miss and an error.
            Participante participante = new Participante();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ParticipanteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    // UploadString sends a POST with the JSON body and returns the response as a
                    // string; a network error or an HTTP error status throws a WebException into
                    // the catch.
                    var response = wc.UploadString(url, json);
                    var myRootParticipante = Newtonsoft.Json.JsonConvert.DeserializeObject<RootParticipante>(response);
                    // FirstOrDefault keeps only the first match if the service returns several; an
                    // empty data list falls back to a new blank object, and a null data list
                    // throws into the catch, which returns the blank from above.
                    participante = myRootParticipante.data.FirstOrDefault() ?? new Participante();
                }
            }
            catch (Exception ex)
            {
            }

            // The result is never null, so a caller that needs to detect a miss must check the
            // returned object's fields.
            return participante;
        }

        /// <summary>
        /// Returns the active remote participants, or an empty list on failure.
        /// </summary>
        public List<Participante> GetParticipantesRemoto()
        {
            List<Filters> filtersArray = new List<Filters>();
            // The field name is lowercase "active" here, unlike the "Active" filters of the other
            // services.
            Filters authFilter = new Filters { FilterField = "active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Participante> participantes = new List<Participante>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    // Same request as GetParticipantes below, but sent to the remote base address.
                    var url = Configs.ParticipanteRemoteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootParticipantes = Newtonsoft.Json.JsonConvert.DeserializeObject<RootParticipantes>(response);
                    // The remote list is parsed with the same RootParticipantes wrapper as the
                    // local one, so both services must answer in the same shape.
                    participantes = myRootParticipantes.data;
                }
            }
            catch (Exception ex)
            {
            }

            // Empty when the remote call fails, so an unreachable service looks the same as one
            // with no active participants.
            return participantes;
        }

        /// <summary>
        /// Posts the whole list to the local insert endpoint; rows whose id is already stored are refused there.
        /// </summary>
        public void InsertParticipantList(List<Participante> ParticipantList)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // The list is serialized as passed in, so an empty list still posts an empty
                    // array.
                    var url = Configs.ParticipanteInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ParticipantList);
                    // The response is not read, so refused rows are invisible to the caller.
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Posts the whole list to the local update endpoint, which replaces each row by its id.
        /// </summary>
        public void UpdateParticipantList(List<Participante> ParticipantList)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // Same endpoint that UpdateParticipant uses for one record.
                    var url = Configs.ParticipanteUpdate;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ParticipantList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Wraps the single participant in a list because the update endpoint expects a JSON array.
        /// </summary>
        public void UpdateParticipant(Participante ParticipantSingle)
        {
            // With a null argument the list holds one null, which serializes as a one-element
            // array containing null.
            List<Participante> ParticipantList = new List<Participante>();
            ParticipantList.Add(ParticipantSingle);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ParticipanteUpdate;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ParticipantList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the active local participants, or an empty list on failure.
        /// </summary>
        public List<Participante> GetParticipantes()
        {
            List<Filters> filtersArray = new List<Filters>();
            // Filters on lowercase "active", as the remote list read does.
            Filters authFilter = new Filters { FilterField = "active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<Participante> participantes = new List<Participante>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ParticipanteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootParticipantes = Newtonsoft.Json.JsonConvert.DeserializeObject<RootParticipantes>(response);
                    // A null root throws into the catch; a root with null data returns null
                    // instead of the empty list.
                    participantes = myRootParticipantes.data;
                }
            }
            catch (Exception ex)
            {
            }

            // A failure and an empty table both come back as an empty list.
            return participantes;
        }

        /// <summary>
        /// Looks a remote participant up by id; a miss or a failure gives an empty Participante.
        /// </summary>
        public Participante GetRemoteParticipant(string id)
        {
            List<Filters> filtersArray = new List<Filters>();
            // Same id filter as GetParticipant, sent to the remote select address.
            Filters authFilter = new Filters { FilterField = "id", FilterOperator = "=", FilterValue = id };
            filtersArray.Add(authFilter);

            Participante participante = new Participante();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ParticipanteRemoteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootParticipante = Newtonsoft.Json.JsonConvert.DeserializeObject<RootParticipante>(response);
                    // Same first-row or blank fallback as the local lookup.
                    participante = myRootParticipante.data.FirstOrDefault() ?? new Participante();
                }
            }
            catch (Exception ex)
            {
            }

            // Never null, for the same reasons as GetParticipant.
            return participante;
        }

        /// <summary>
        /// Posts the whole list to the remote insert endpoint.
        /// </summary>
        public void InsertRemoteParticipantList(List<Participante> ParticipantList)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // Unlike the remote inserts of faults and material, which return a success
                    // flag, this method returns nothing, so a failed upload cannot be detected by
                    // the caller.
                    var url = Configs.ParticipanteRemoteInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ParticipantList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Posts the whole list to the remote update endpoint.
        /// </summary>
        public void UpdateRemoteParticipantList(List<Participante> ParticipantList)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // The response is discarded, so the caller does not learn whether any row was
                    // updated remotely.
                    var url = Configs.ParticipanteRemoteUpdate;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ParticipantList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only the id of each participant is sent, flagged with delete = 1.
        /// </summary>
        public void DeleteParticipantes(List<Participante> ParticipantList)
        {
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            // Only P.id is read from each participant; an empty list still posts an empty array
            // and a duplicate id is sent twice.
            foreach (var P in ParticipantList)
            {
                filtersArray.Add(new DeleteFilters { id = P.id, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ParticipanteDelete;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    // Deletion is local only; Configs holds no remote delete address for
                    // participants.
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Wraps the single participant in a list because the insert endpoint expects a JSON array.
        /// </summary>
        public void InsertParticipant(Participante ParticipantSingle)
        {
            List<Participante> ParticipantList = new List<Participante>();
            // Posts to the same local insert address as InsertParticipantList.
            ParticipantList.Add(ParticipantSingle);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.ParticipanteInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(ParticipantList);
                    var response = wc.UploadString(url, json);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
