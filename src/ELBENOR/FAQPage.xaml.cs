/*
 * Loads FAQ HTML for a group into a web view: first for the group picked at startup, then again
 * whenever a "SelectedGroup" message arrives. Each load runs off the UI thread and shows a loading
 * indicator while it runs. The result is applied on the main thread only if that group is still
 * the latest one requested. Web and mail links open outside the view.
 */
using System;
using ELBENOR.Helpers;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Net.Http;

namespace ELBENOR
{
    public partial class FAQPage : ContentPage
    {
        // The group asked for last: an older answer that comes later is not shown over it.
        string requestedGroup;

        public FAQPage()
        {
            InitializeComponent();
            var masterPage = new MasterPage();
            // The group name is read from a new MasterPage's picker at the index the app stores.
            var selectedGroup = masterPage.MPGroupPicker.Items[App.GroupSelectedIndex];
            var loadingModel = new FAQLoadingModel();
            faqLoader.BindingContext = loadingModel;
            loadingModel.IsVis = true;
            Task.Run(async () =>
            {
                await GetFaq(selectedGroup);
                loadingModel.IsVis = false;
            });

            MessagingCenter.Subscribe<MasterPage, string>(this, "SelectedGroup", (sender, arg) =>
            {
                Task.Run(async () =>
                {
                    loadingModel.IsVis = true;
                    await GetFaq(arg);
                    loadingModel.IsVis = false;
                });
            });

            faqHtmlWebView.Navigating += (s, e) =>
            {
                // Matching links open outside the app; any other navigation, such as loading the
                // HTML source itself, goes ahead.
                if (e.Url.StartsWith("http") || e.Url.StartsWith("mailto"))
                {
                    try
                    {
                        Device.OpenUri(new Uri(e.Url));
                    }
                    catch (Exception){}
                    // The link is cancelled even when opening it failed, so the view stays on the
                    // FAQ.
                    e.Cancel = true;
                }
            };
            Title = TitleHelper.setTitle(Title);
        }

        public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

        public async Task<bool> GetFaq(string selectedGroup)
        {
            string html = string.Empty;
            // This is set before fetching, so a later call overwrites it before an earlier fetch
            // finishes.
            requestedGroup = selectedGroup;
            try
            {
                Task.Run(async () =>
                {
                    html = await FAQHelper.GetFAQForGroup(selectedGroup);
                }).Wait();
            }
            catch (Exception){}
            var htmlViewSource = new HtmlWebViewSource();
            // If fetching threw, the HTML is still empty and a blank page is set.
            htmlViewSource.Html = html;
            Device.BeginInvokeOnMainThread(()=>
            {
                if (selectedGroup == requestedGroup) faqHtmlWebView.Source = htmlViewSource;
            });
            return true;
        }
    }
}
