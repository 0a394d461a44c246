/*
 * Lets a user sign in by passing the typed name and password to UserHelper.ValidateUser. On
 * success it marks the app as logged in, replaces the root page with a fresh MainPage and sends an
 * "IsLogin" message. On failure it shows an error and clears only the password.
 */
using System;
using ELBENOR.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELBENOR
{
	public partial class LoginPage : ContentPage
	{
		public LoginPage ()
		{
			InitializeComponent ();
			loginInfo.FontSize = 10;
			loginInfo.TextColor = Color.Gray;
			loginInfo.Text = "Use your website login information";
		}

		async void OnLoginButtonClicked (object sender, EventArgs e)
		{
			if(await UserHelper.ValidateUser(new User { UserName = usernameEntry.Text, Password = passwordEntry.Text })){
				App.IsUserLoggedIn = true;
				Application.Current.MainPage = new MainPage ();
				// Sent after MainPage is constructed, so the subscription made in its constructor
				// is already registered when this message arrives.
				MessagingCenter.Send<LoginPage,bool>(this, "IsLogin", true);
			}
			else{
				App.IsUserLoggedIn = false;
				messageLabel.Text = "Login failed";
				passwordEntry.Text = string.Empty;
			}
		}
		protected override bool OnBackButtonPressed()
		{
			// Returning true swallows the hardware back button.
			return true;
		}
		private void Register_OnClick(object sender, EventArgs e)
		{
			var nextPage = new RegisterPage();
			Navigation.PushAsync( nextPage);
		}
		private void Forgot_OnClick(object sender, EventArgs e)
		{
			var nextPage = new ForgotPasswordPage();
			Navigation.PushAsync(nextPage);
		}

	}
}
