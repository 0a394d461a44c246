/*
 * Hosts a web view that, once the page's controls are built, loads the registration address from
 * Constants.
 */
using Xamarin.Forms;

namespace ELBENOR.Views
{
    public partial class RegisterPage : ContentPage
    {
        #region Register Page Constructor
        public RegisterPage()
        {
            InitializeComponent();
            string uri = Constants.RegisterUri;
            RegisterWebView.Source = uri;
        }
        #endregion
    }
}
