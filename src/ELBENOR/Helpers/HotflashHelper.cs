/*
 * Fetches one group's alerts by posting a form with the name and password held in App.user and the
 * group name. The reply is read as a JSON list of HotFlash objects. An unsuccessful status gives
 * null rather than an empty list, so callers must check for null.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ELBENOR.Models;
using Newtonsoft.Json;

namespace ELBENOR.Helpers
{
    public static class HotflashHelper
    {
        public static async Task<List<HotFlash>> GetAlertsForGroup(string groupName)
        {
            using (var client = new HttpClient())
            {
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("groupname", groupName)
                });

                var response = await client.PostAsync(Constants.HotflashUri, values);

                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<List<HotFlash>>(response.Content.ReadAsStringAsync().Result);
                }
            }
            return null;
        }
    }
}
