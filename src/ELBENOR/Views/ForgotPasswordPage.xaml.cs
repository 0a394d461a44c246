/*
 * Shows the password-reset page at Constants.ForgotPwdUri inside a WebView.
 */
using Xamarin.Forms;

namespace ELBENOR.Views
{
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
            var url = Constants.ForgotPwdUri;

            ForgotPasswordWebView.Source = url;
        }
    }
}
