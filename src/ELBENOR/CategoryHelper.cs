/*
 * Fetches the categories of one section of a group from the server and hands them straight to a
 * page for display. Both methods post the same four form fields to different endpoints: the
 * signed-in user's name and password from App.user, the group name and the section id. Each reply
 * is deserialized from JSON into a list of Category and pushed into a static populate method on a
 * page. The bool result only reports whether the HTTP status was a success, since the list reaches
 * the screen through the page and not through the return value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ELBENOR
{
    public class CategoryHelper
    {
         /// <summary>
         /// Returns false on a non-success status without touching CategoryPage. A transport
         /// failure in PostAsync surfaces as an exception, not as false.
         /// </summary>
         public static async Task<bool> GetCategoriesForSection(string groupName, int secid)
        {
            using (var client = new HttpClient())
            {
                string uri = Constants.CategoryUri;
                // The section id is sent as its decimal string, so 7 becomes "7".
                var inputData = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("groupname", groupName),
                    new KeyValuePair<string, string>("secid", secid.ToString())
                };

                var content = new FormUrlEncodedContent(inputData);
                var response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    var json = response.Content.ReadAsStringAsync().Result;
                    var items = JsonConvert.DeserializeObject<List<Category>>(json);

                    // An empty JSON array arrives here as an empty list and is passed on
                    // unchanged.
                    CategoryPage.populateCategoryListView(items);

                    return true;
                }
            }

            return false;
        }   

         /// <summary>
         /// Sends the same request shape to the subscribed-categories endpoint, and the results go
         /// to MyReportCategoriesPage instead of CategoryPage.
         /// </summary>
         public static async Task<bool> GetSubscribedCategoriesInSection(string groupName, int secid)
         {
            using (var client = new HttpClient())
            {
                string uri = Constants.GetMyReportCategories;
                var inputData = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                     new KeyValuePair<string, string>("groupname", groupName),
                    new KeyValuePair<string, string>("secid", secid.ToString())
                };

                var content = new FormUrlEncodedContent(inputData);
                var response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    var json = response.Content.ReadAsStringAsync().Result;
                    var items = JsonConvert.DeserializeObject<List<Category>>(json);

                    MyReportCategoriesPage.populateCategoryListView(items);

                    return true;
                }

                return false;
             }  
         }
    }
}
