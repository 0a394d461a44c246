/*
 * Code-behind for a support form: the constructor sizes fonts by device type and tints the editor,
 * the button handler combines the editor text with the current user's name and email into a JSON
 * message for EmailHelper, and focusing the editor clears the prompt text.
 */
using Xamarin.Forms;
using ELBENOR.Helpers;
using Newtonsoft.Json;

namespace ELBENOR.Views
{
    public partial class SupportPage : ContentPage
    {
        public SupportPage()
        {
            InitializeComponent();
            // Tablet and phone are checked separately, so any other idiom keeps the sizes set in
            // XAML.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                TitleLabel.FontSize = 14;
                SupportButton.FontSize = 14;
                SubTitleLabel.FontSize = 10;
                SupportEditor.FontSize = 10;
            }
            if (Device.Idiom == TargetIdiom.Phone)
            {
                TitleLabel.FontSize = 12;
                SupportButton.FontSize = 12;
                SupportEditor.FontSize = 8;
                SubTitleLabel.FontSize = 8;
            }
            SupportEditor.BackgroundColor = Color.FromRgb(200, 217, 248);
            // The editor takes half of App.ScreenHeight.
            SupportEditor.HeightRequest = App.ScreenHeight * .5;
        }


        private void Button_OnClicked(object sender, System.EventArgs e)
        {
            // Null or empty text sends nothing and leaves the thank-you label unchanged.
            if (!string.IsNullOrEmpty(SupportEditor.Text))
            {
                var email = App.user.EmailAddress;
                var user = App.user.UserName;
                var app = Constants.AppName;
                var issue = SupportEditor.Text;
                var body = "User: " + user + "\nEmail: " + email + "\nApp: " + app + "\nIssue: " + issue;
                // Double quotes are stripped first; JsonConvert.ToString then wraps the rest in
                // quotes and escapes it, so "\n" line breaks become escaped newlines inside
                // TextBody.
                body = body.Replace(@"""", string.Empty);
                var str = "{\"From\": \"" + "support@helpdesk.example" + "\"," +
                          "\"To\": \"" + "support@helpdesk.example" + "\"," +
                          "\"Subject\": \"Support From " + app + "\"," +
                          "\"Tag\": \"" + app + "\"," +
                          "\"TextBody\": " + JsonConvert.ToString(body) + "," +
                          "\"ReplyTo\": \"" + "support@helpdesk.example" + "\", " +
                          "\"TrackOpens\": true" + "}";
                EmailHelper.SendSupportEmail(str);
                ThankYouLabel.Text = "Thank you. Your issue has been sent to support.";
            }
        }
        public void Logo_Clicked(object sender, System.EventArgs e)
        {
            Device.OpenUri(new System.Uri(Constants.baseUrl));
        }
        private void SupportEditor_OnFocused(object sender, FocusEventArgs e)
        {
            // The editor is cleared only when it holds the exact prompt sentence, so text the user
            // typed survives refocusing.
            if (SupportEditor.Text == "Enter your problem description or question here") { SupportEditor.Text = string.Empty; }
        }
    }
}
