/*
 * Shows the report sections the server returns for the signed-in user and the group selected in
 * the master page, and opens a section's categories page when a row is tapped. The constructor
 * binds the list and the spinner to shared static view models, then starts loading in the
 * background. PopulateSections clears the static list, posts the credentials and group to the
 * server, fills the list, and swaps the spinner for the list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ELBENOR.Helpers;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELBENOR
{
    public partial class MyReportsPage : ContentPage
    {
        public ListView ListView { get { return sectionListView; } }

        /// <summary>
        /// Static, so every instance of the page and PopulateSections share one collection; the
        /// list view is bound to it, so items added here appear on screen.
        /// </summary>
        public static RangeObservableCollection<MyReportsSectionPageItem> spi = new RangeObservableCollection<MyReportsSectionPageItem>();

        /// <summary>
        /// Static view models for the loading spinner and the list's visibility; PopulateSections
        /// hides the spinner and shows the list once loading ends.
        /// </summary>
        public static MyReportsSectionBusyIndicatorViewModel BIV = new MyReportsSectionBusyIndicatorViewModel();

        public static MyReportsSectionListViewVisibleViewModel SLV = new MyReportsSectionListViewVisibleViewModel();

        public MyReportsPage()
        {
            {
                InitializeComponent();
                ListView.ItemsSource = spi;
                ListView.ItemSelected += OnItemSelected;

                ListView.BindingContext = SLV;

                this.sectionsLoader.BindingContext = BIV;


                MasterPage mp = new MasterPage();
                // A new MasterPage is built here only to read the group names from its picker, so
                // App.GroupSelectedIndex must be a valid index into those items.
                string currentGroup = mp.MPGroupPicker.Items[App.GroupSelectedIndex];

                Task.Run(async () =>
                {
                    await PopulateSections(currentGroup);
                });


            }
            Title = Helpers.TitleHelper.setTitle(Title);
        }

        public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            MyReportsSectionPageItem item = e.SelectedItem as MyReportsSectionPageItem;
            if (item != null)
            {
                Navigation.PushAsync(new MyReportCategoriesPage(item.SectionId));
                // Clearing the selection lets the same row be tapped again; this raises
                // ItemSelected with a null item, which the null check skips.
                ListView.SelectedItem = null;
            }
        }

        public static async Task<bool> PopulateSections(string currentGroup)
        {

            Task.Run(async () =>
            {
                // Changes go through the main thread because the list view is bound to spi; the
                // clear is queued before the add, so old rows are removed first.
                Device.BeginInvokeOnMainThread(() => spi.RemoveAll());

                List<MyReportsSectionPageItem> mlist = await GetSubscribedSectionsForUser(currentGroup);
                // A null result from a failed request leaves the list empty.
                if (mlist != null) Device.BeginInvokeOnMainThread(() => spi.AddRange(mlist));

                // The spinner is hidden and the list shown even when the request failed.
                BIV.IsVis = false;
                SLV.IsVis = true;


            }).Wait();
            return true;
        }


        public static async Task<List<MyReportsSectionPageItem>> GetSubscribedSectionsForUser(string groupName)
        {
            using (HttpClient client = new HttpClient())
            {
                string url = Constants.GetMyReportSections;

                // Prepare the content to send
                var form = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("groupname", @groupName),
                });

                var response = await client.PostAsync(url, form);

                if (response.IsSuccessStatusCode)
                { 
                    // The body is read synchronously and parsed as a JSON array, and every item
                    // gets MyReportCategoriesPage as its target type.
                    var _result = JsonConvert.DeserializeObject<List<MyReportsSectionPageItem>>(response.Content.ReadAsStringAsync().Result);

                    foreach (MyReportsSectionPageItem item in _result)
                        item.TargetType = typeof(MyReportCategoriesPage);

                    return _result;
                }
                else
                    return null;
            }
        }


    }
}
