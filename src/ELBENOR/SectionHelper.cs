/*
 * Posts the stored user name, password and a group name as form data to Constants.SectionUri. It
 * then deserializes the JSON reply into Section records and passes them to a new SectionsPage to
 * fill the list. GetSectionsForGroup returns true for a success status and false otherwise. The
 * list is filled only if the group is still App.GroupName when the reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;

namespace ELBENOR
{
    public class SectionPageItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public Type TargetType { get; set; }
        public int SectionId { get; set; }
    }

    public class SectionHelper
    {
        public static async Task<bool> GetSectionsForGroup(string groupName)
        {
            // A new HttpClient is created for each call and disposed when the call ends.
            using (var client = new HttpClient())
            {
                var uri = Constants.SectionUri;

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username",App.user.UserName),
                    new KeyValuePair<string, string>("password",App.user.Password),
                    new KeyValuePair<string, string>("groupname",groupName),
                 });

                var response = await client.PostAsync(uri, formContent);
                if (response.IsSuccessStatusCode)
                {
                    var responseBody = response.Content.ReadAsStringAsync().Result;
                    // The reply must be a JSON array whose objects match Section's properties.
                    List<Section> sections = JsonConvert.DeserializeObject<List<Section>>(responseBody);
                    SectionsPage sectionsPage = new SectionsPage();
                    // a load for a group that is no longer the picked one neither replaces nor mixes with the picked group's sections
                    lock (SectionsPage.SectionPageItems) if (groupName == App.GroupName) sectionsPage.populateSectionListView(sections);

                    return true;
                }
                else
                {
                    // On a non-success status the sections already shown stay as they are.
                    return false;
                }
            }
        }
    }

    public class Section
    {
        public int ReportSectionId { get; set; }
        public int ReportGroupID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so a section can have no display order.
        /// </summary>
        public int? DisplayOrder { get; set; }
        public string Description { get; set; }
    }
}
