/*
 * Looks up the contact text for a group by posting the user's credentials and the group name as
 * form fields to the contact endpoint. It then reads ContactText from the JSON reply, which
 * Contact exists to receive.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ELBENOR
{
    public static class ContactHelper
    {
        public static async Task<string> GetContactForGroup(string groupName)
        {
            using (var client = new HttpClient())
            {
                string uri = Constants.ContactUri;
                var inputData = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("groupname", groupName)
                };

                var content = new FormUrlEncodedContent(inputData);
                var response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    var json = response.Content.ReadAsStringAsync().Result;
                   
                    // Any other fields in the JSON reply are ignored, and only ContactText is
                    // kept.
                    return JsonConvert.DeserializeObject<Contact>(json).ContactText;
                }
            }
            // A non-success status gives the same empty string as a group whose contact text is
            // empty.
            return string.Empty;
        }
    }

    public class Contact
    {
        public string ContactText { get; set; }
    }
}
