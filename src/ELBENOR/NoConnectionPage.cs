/*
 * Shows only a fixed message asking the user to connect, titled with the app name.
 */
using Xamarin.Forms;

namespace ELBENOR
{
    public class NoConnectionPage : ContentPage
    {
        public NoConnectionPage()
        {
            Title = Constants.AppName;
            Content = new Label { Text = "No internet connection. Please connect to continue." };
        }
    }
}
