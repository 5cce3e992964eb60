/*
 * Wraps the user endpoints of a JSON service. Each method builds a filter list or a record list
 * and serializes it with Newtonsoft.Json. It then POSTs it synchronously through a fresh WebClient
 * with a JSON content type, and read methods deserialize a RootUser and take its data. Lookups
 * filter on Tarjeta or on Active equal to "1", and GetUsersRemoto uses a separate remote endpoint.
 * The class has no fields, so calls share no state, can come in any order, and each blocks until
 * the response arrives or fails.
 */
using RVM.Rest.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Client for user records on the local JSON service; failures are swallowed and replaced by
    /// default values, or by false for the inserts.
    /// </summary>
    public class UserService
    {
        /// <summary>
        /// Returns the first user whose Tarjeta equals UserID, in response order, so a duplicated
        /// card number yields whichever row comes first. It never returns null, since a miss gives
        /// an empty User.
        /// </summary>
        public User GetUser(string UserID)
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Tarjeta", FilterOperator = "=", FilterValue = UserID };
            filtersArray.Add(authFilter);

            User user = new User();

            try
            {

                using (WebClient wc = new WebClient())
                {
                    wc.BaseAddress = Configs.UserSelect;
                    var url = Configs.UserSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    // UploadString blocks until the reply arrives; an HTTP error status or a
                    // network failure throws a WebException, which the empty catch turns into the
                    // default User.
                    var response = wc.UploadString(url, json);
                    var myRootUsers = Newtonsoft.Json.JsonConvert.DeserializeObject<RootUser>(response);
                    // FirstOrDefault yields null for an empty data array, and the branch below
                    // replaces that null with an empty User.
                    user = myRootUsers.data.FirstOrDefault();

                    //No encontró el usuario
                    if (user == null)
                    {
                        user = new User();
                    }
                    else
                    {

                    }
                }
            }
            catch (Exception ex)
            {
            }

            // If the response cannot be parsed, or data is null, the exception is swallowed and
            // the empty User created before the request is returned.
            return user;
        }

        /// <summary>
        /// Returns active users from the local select endpoint. Any exception gives back the empty
        /// list created below, but a response that parses with a null data field returns null,
        /// because the assignment itself does not throw.
        /// </summary>
        public List<User> GetUsers()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<User> users = new List<User>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.UserSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootUser = Newtonsoft.Json.JsonConvert.DeserializeObject<RootUser>(response);
                    users = myRootUser.data;
                }
            }
            catch (Exception ex)
            {
            }

            return users;
        }

        /// <summary>
        /// Runs the same query as GetUsers against UserRemoteSelect; the only other difference is
        /// the console output on failure.
        /// </summary>
        public List<User> GetUsersRemoto()
        {
            List<Filters> filtersArray = new List<Filters>();
            Filters authFilter = new Filters { FilterField = "Active", FilterOperator = "=", FilterValue = "1" };
            filtersArray.Add(authFilter);

            List<User> users = new List<User>();

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.UserRemoteSelect;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(filtersArray);
                    var response = wc.UploadString(url, json);
                    var myRootUser = Newtonsoft.Json.JsonConvert.DeserializeObject<RootUser>(response);
                    users = myRootUser.data;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the error text is written to standard output; the
                // exception is still not rethrown and the empty list is returned.
                Console.WriteLine(ex.Message);
            }

            return users;
        }

        /// <summary>
        /// Posts the whole list in one request; returns false when it failed.
        /// </summary>
        public bool InsertUserList(List<User> UserList)
        {
            // An empty list is still posted as []. The reply body is read but never checked, so
            // any response without an HTTP error counts as success.
            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.UserInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(UserList);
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
        /// Wraps the single user in a list because the insert endpoint expects a JSON array.
        /// Returns false when the insert failed.
        /// </summary>
        public bool InsertUser(User UserSingle)
        {
            List<User> UserList = new List<User>();
            UserList.Add(UserSingle);

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.UserInsert;
                    wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";

                    var json = Newtonsoft.Json.JsonConvert.SerializeObject(UserList);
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
        /// Posts one DeleteFilters entry per user, carrying that user's id with delete set to 1.
        /// Failures are silently ignored and nothing is returned.
        /// </summary>
        public void DeleteUsers(List<User> UsersList)
        {
            List<DeleteFilters> filtersArray = new List<DeleteFilters>();
            // The list is walked before the try, so a null list or a null element throws to the
            // caller instead of being swallowed. An empty list still sends an empty array.
            foreach (var User in UsersList)
            {
                filtersArray.Add(new DeleteFilters { id = User.id, delete = 1 });
            }

            try
            {
                using (WebClient wc = new WebClient())
                {
                    var url = Configs.UserDelete;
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
