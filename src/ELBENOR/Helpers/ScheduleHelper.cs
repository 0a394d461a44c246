/*
 * Downloads the user's schedule by posting the App.user credentials to Constants.GetSchedule. It
 * deserializes the JSON into Schedule objects and returns them ordered by Start, or null when the
 * status is not a success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ELBENOR.ViewModels;
using Newtonsoft.Json;

namespace ELBENOR.Helpers
{
    public class ScheduleHelper
    {
        public static async Task<List<Schedule>> GetFullSchedule()
        {
            using (var client = new HttpClient())
            {
                var apiEndpoint = Constants.GetSchedule;

                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password)
                });

                var response = await client.PostAsync(apiEndpoint, values);

                if (response.IsSuccessStatusCode)
                {
                    var schedules =
                        JsonConvert.DeserializeObject<List<Schedule>>(response.Content.ReadAsStringAsync().Result);

                    // OrderBy is stable, so schedules with the same Start keep the order the
                    // server sent them in.
                    return schedules.OrderBy(x => x.Start).ToList(); //Sort by Date.
                }
            }
            return null;
        }
    }
}
