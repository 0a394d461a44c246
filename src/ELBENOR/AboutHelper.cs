/*
 * Fetches a group's about text: the current user's name and password and the group name are posted
 * as a form to the about endpoint, and the JSON reply is read into About to return its AboutText.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Net.Http;

namespace ELBENOR
{
    public static class AboutHelper
    {


        public static async Task<string> GetAboutForGroup(string groupName)
        {

            using (HttpClient client = new HttpClient())
            {
                string uriString = Constants.AboutUri;

                var dict = new Dictionary<string, string>();
                // App.user must be set before calling, since both credential fields are read from
                // it.
                dict.Add("username", App.user.UserName);
                dict.Add("password", App.user.Password);
                dict.Add("groupname", groupName);
                FormUrlEncodedContent content = new FormUrlEncodedContent(dict);
                HttpResponseMessage response = await client.PostAsync(uriString, content);
                if (response.IsSuccessStatusCode)
                {
                    var datastring = response.Content.ReadAsStringAsync().Result;
                    var json = JsonConvert.DeserializeObject<About>(datastring);
                    return json.AboutText;
                }
                else
                {
                    // A non-success status gives an empty string instead of an exception.
                    return string.Empty;
                }
            }
        }
    }
}
