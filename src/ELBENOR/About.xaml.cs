using System;
using System.Threading.Tasks;
using ELBENOR.Helpers;
using Xamarin.Forms;

namespace ELBENOR
{
    public partial class AboutPage : ContentPage
    {
        // The group asked for last: an older answer that comes later is not shown over it.
        string requestedGroup;

        public AboutPage()
        {
            InitializeComponent();

           //Get About info
            MasterPage tempMP = new MasterPage();
            // App.GroupSelectedIndex must be a valid index into the picker's items, or this
            // throws.
            string selectedGroup = tempMP.MPGroupPicker.Items[App.GroupSelectedIndex];
            AboutLoadingModel alm = new AboutLoadingModel();
            aboutLoader.BindingContext = alm;
            alm.IsVis = true;
            // Loading runs off the UI thread; the loader stays visible until the fetch has
            // finished or failed.
            Task.Run(async () => {
                await GetAbout(selectedGroup);
                alm.IsVis = false;
            });

            //Message to get new about info on changed group
            MessagingCenter.Subscribe<MasterPage, string>(this,"SelectedGroup",(sender, arg) =>{
                // Every group change starts another load, and loads may overlap; requestedGroup
                // decides which result is shown.
                Task.Run(async () =>
                {
                    alm.IsVis = true;
                    await GetAbout(arg);
                    alm.IsVis = false;
                });
            });

            //About method
            aboutHtmlWebView.Navigating += (s,e) => {

                //Check if should open externally
                if (e.Url.StartsWith("http") || e.Url.StartsWith("mailto"))
                {
                    try
                    {
                        Device.OpenUri(new Uri(e.Url));
                    }
                    catch (Exception)
                    {
                        // An unexpected error occured. No browser may be installed on the device.
                    }
                    // The view cancels http(s) and mailto links even when opening them fails, so
                    // they never load inside the page; other links load in place.
                    e.Cancel = true;
                }
            };
            Title = TitleHelper.setTitle(Title);
        }

        //Logo to website
        public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

        //Get data
        public async Task<bool> GetAbout(string selectedGroup)
        {
            string html= string.Empty;
            // This is set before the fetch, so a later request replaces it before an older answer
            // can be shown.
            requestedGroup = selectedGroup;
            try
            {
                // Wait blocks this thread until the HTML arrives; callers run this method on a
                // worker thread.
                Task.Run(async () => {
                    html = await AboutHelper.GetAboutForGroup(selectedGroup);
                }).Wait();
            }
            catch (Exception)
            {
                // The service could not be reached: the page stays empty, as when it refuses.
            }

            HtmlWebViewSource htmlViewSource = new HtmlWebViewSource();
            htmlViewSource.Html = html;

            Device.BeginInvokeOnMainThread(() => {
                // The check runs on the main thread, after any newer request has already changed
                // requestedGroup.
                if (selectedGroup == requestedGroup) aboutHtmlWebView.Source = htmlViewSource;
            });
            // The result is always true.
            return true;
        }
    }
}
