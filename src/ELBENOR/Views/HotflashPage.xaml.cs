/*
 * Shows the alerts for the selected group as a stack of HTML cards in a WebView. The constructor
 * reads the group name at App.GroupSelectedIndex from a fresh MasterPage's picker and shows the
 * loader through the static BIV. It then fetches alerts on a background task, and a null or empty
 * result is replaced by one placeholder card. PopulateAlertWebView builds the markup and assigns
 * it on the main thread. The loader is hidden when the task ends.
 */
using ELBENOR.Helpers;
using ELBENOR.ViewModels;
using System.Collections.Generic;
using ELBENOR.Models;
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ELBENOR.Views
{
    public partial class HotflashPage : ContentPage
    {
        /// <summary>
        /// This view model is static, so the loader's visibility is shared by every HotflashPage
        /// instance.
        /// </summary>
        public static HotflashViewModel BIV = new HotflashViewModel();

        public WebView alertWebView
        {
            get { return AlertWebView; }
        }

        public HotflashPage()
        {
            InitializeComponent();

            Title = TitleHelper.setTitle(Title);
            alertLoader.BindingContext = BIV;

            var masterPage = new MasterPage();

            // App.GroupSelectedIndex must be a valid index into this picker's items, which a new
            // MasterPage fills.
            var selectedGroup = masterPage.MPGroupPicker.Items[App.GroupSelectedIndex];

            BIV.IsVis = true;
            Task.Run(async () =>
            {
                var alerts = await HotflashHelper.GetAlertsForGroup(selectedGroup);

                // The placeholder's Name "No Alerts" is the value PopulateAlertWebView checks to
                // leave out the date line.
                if(alerts == null || alerts.Count < 1)
                {
                    var generic = new List<HotFlash>();
                    var noAlerts = new HotFlash();
                    noAlerts.Name = "No Alerts";
                    noAlerts.NotificationText = "There are no alerts at this time";
                    generic.Add(noAlerts);
                    PopulateAlertWebView(generic);
                }
                else
                {
                    PopulateAlertWebView(alerts);
                }
            }).ContinueWith(t => BIV.IsVis = false);
        }

        public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

        public void PopulateAlertWebView(List<HotFlash> alerts)
        {
            var htmlSource = new HtmlWebViewSource();
            htmlSource.Html = "<html><body>";
            htmlSource.Html += "<head>";
            htmlSource.Html += "<style>" +
                "body{background-color:silver;}" +
                "body,p,h4{font-family:Verdana;}" +
                ".card {" +
                "box-shadow: 0 4px 8px 0 rgba(0, 0, 0, 0.2);" +
                "transition: 0.3s;" +
                "width: 40 %;" +
                "}" +
                ".container {" +
                "padding:9px;" +
                "background-color:white;" +
                "border-radius: 5px;" +
                "}" +
                "</style>";
            htmlSource.Html += "</head>";
            htmlSource.Html += "<body>";
            foreach (var alert in alerts)
            {
                htmlSource.Html += "<div class=\"card\">";
                htmlSource.Html += "<div class=\"container\">";
                // Name, text and image URL are HTML-encoded before insertion, so characters such
                // as < and & show as text.
                htmlSource.Html += string.Format("<h4 style='margin:0'><b>{0}</b></h4>", WebUtility.HtmlEncode(alert.Name));
                
                if (alert.Name != "No Alerts")
                {
                    // Created is printed month first with two-digit month and day, in the form
                    // MM/dd/yyyy.
                    htmlSource.Html += string.Format("<p style='font-style:italic;font-size:smaller;margin:0'>{0:MM/dd/yyyy}</p>", alert.Created);
                }

                htmlSource.Html += string.Format("<p>{0}</p>", WebUtility.HtmlEncode(alert.NotificationText));

                // The image line is added only when NotificationImage is neither null nor empty.
                if (!string.IsNullOrEmpty(alert.NotificationImage))
                {
                    htmlSource.Html += string.Format("<img src=\"{0}\" alt=\"{1} Image\" style=\"width:100%\"><br/>", WebUtility.HtmlEncode(alert.NotificationImage), WebUtility.HtmlEncode(alert.Name));
                }

                htmlSource.Html += "</div></div>";
                htmlSource.Html += "<br/>";
            }

            htmlSource.Html += "</body></html>";

            // This method is called from the background task, while the WebView source is set on
            // the UI thread.
            Device.BeginInvokeOnMainThread(() => {
                AlertWebView.Source = htmlSource;
            });
            
        }
    }
}
