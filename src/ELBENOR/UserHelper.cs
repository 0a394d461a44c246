/*
 * Wraps the server calls whose endpoints come from Constants. Each method posts form-encoded
 * credentials and, on a success status, deserializes the JSON body. ValidateUser has to succeed
 * first because it fills the static App.user. GetUsers and GetUserDetail then resend that user's
 * name and password with each request. A non-success status yields false or null rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using ELBENOR.Views;
using StoreCredentials;

namespace ELBENOR
{
	public class UserHelper
	{
		public static async Task<bool> ValidateUser(User user)
		{
			using (HttpClient client = new HttpClient())
			{
                ICredentialsService storeService = DependencyService.Get<ICredentialsService>();
                  string uri = Constants.AuthUri;
                var nvc = new FormUrlEncodedContent(new[]
                 {
                    new KeyValuePair<string, string>("username", user.UserName),
                    new KeyValuePair<string, string>("password", user.Password)
                 });

                HttpResponseMessage response = await client.PostAsync(uri, nvc);
                if (response.IsSuccessStatusCode)
                {
                    var responseUser = JsonConvert.DeserializeObject<User>(response.Content.ReadAsStringAsync().Result);
                    // A success status alone is not enough: a body with no user name counts as a
                    // failed login.
                    if (responseUser.UserName != null)
                    {
                        App.user.UserName = responseUser.UserName;
                        App.user.DefaultGroup = responseUser.DefaultGroup;
                        App.user.EmailAddress = responseUser.EmailAddress;
                        // The password is taken from the typed input, since the response does not
                        // supply it and later requests resend it.
                        App.user.Password = user.Password;
                        App.user.Groups = responseUser.Groups;

                        // The credentials store is written only when it is empty or the stored
                        // name or password differs from what was just accepted.
                        if (!storeService.DoCredentialsExist() || storeService.UserName != user.UserName || storeService.Password != user.Password)
                        {
                            storeService.SaveCredentials(user.UserName, user.Password);
                        }
                        return true;

                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the user list sorted by LastName, or null when the status is not a success.
        /// </summary>
        public static async Task<List<UserListingPage.User>> GetUsers()
        {
			using (HttpClient client = new HttpClient())
			{
                string uri = Constants.GetUsers;
				var nvc = new FormUrlEncodedContent(new[]
				 {
					new KeyValuePair<string, string>("username", App.user.UserName),
					new KeyValuePair<string, string>("password", App.user.Password)
				 });

				HttpResponseMessage response = await client.PostAsync(uri, nvc);
				if (response.IsSuccessStatusCode)
				{
					List<UserListingPage.User> results = JsonConvert.DeserializeObject<List<UserListingPage.User>>(response.Content.ReadAsStringAsync().Result);
                    // LINQ OrderBy is stable, so users with equal last names keep the server's
                    // order.
                    return results.OrderBy(x => x.LastName).ToList();
                }

				return null;
			}
		}

        /// <summary>
        /// Authenticates with the logged-in App.user's credentials. The separate "user" field names
        /// whose details are requested.
        /// </summary>
        public static async Task<UserDetails> GetUserDetail(string userName)
        {
            using (HttpClient client = new HttpClient())
            {
                string uri = Constants.GetUserDetails;
                var nvc = new FormUrlEncodedContent(new[]
                 {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("user", userName)
                 });

                HttpResponseMessage response = await client.PostAsync(uri, nvc);
                if (response.IsSuccessStatusCode)
                {
                    UserDetails results = JsonConvert.DeserializeObject<UserDetails>(response.Content.ReadAsStringAsync().Result);
                    return results;
                }

                // Null, not an empty object, signals a failed request, so callers must check for
                // it before use.
                return null;
            }
        }
    }
}
