/*
 * Fetches a group's FAQ text: the current user's name and password and the group name are posted
 * as a form to the FAQ endpoint, and the JSON reply is read into FAQ to return its FAQText.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ELBENOR
{
    public static class FAQHelper
    {
        public static async Task<string> GetFAQForGroup(string groupName)
        {

            using (HttpClient client = new HttpClient())
            {
                string uriString = Constants.FAQUri;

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
                    var json = JsonConvert.DeserializeObject<FAQ>(datastring);
                    return json.FAQText;
                }
                else
                {
                    // A non-success status gives an empty string rather than an exception.
                    return string.Empty;
                }
            }
        }
    }
}
