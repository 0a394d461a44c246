/*
 * Hosts the master menu and swaps detail pages. Picking a menu item builds a page of that item's
 * TargetType inside a new NavigationPage and closes the menu. Messages from MasterPage close the
 * menu, and "IsLogin" messages from LoginPage or App open a SplashPage.
 */
using StoreCredentials;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELBENOR
{
	public partial class MainPage : MasterDetailPage
	{
		public MainPage() {
			if (Device.OS == TargetPlatform.Android) {
				this.MasterBehavior = MasterBehavior.SplitOnPortrait;
			}

			InitializeComponent();

			masterPage.ListView.ItemSelected += OnItemSelected;

			// Only the exact string "true" hides the menu; any other value is ignored.
			MessagingCenter.Subscribe<MasterPage, string> (this, "IsPresented", (sender, arg) => {
				if (arg == "true")
					this.IsPresented = false;
			});
			// On iOS the splash replaces the detail page and on Android it is pushed modally.
			// Other platforms do nothing, and a false argument is ignored.
			MessagingCenter.Subscribe<ELBENOR.LoginPage, bool>(this, "IsLogin", (sender, arg) => {
				if (arg)
				{
					if(Device.OS == TargetPlatform.iOS)
					{
						Detail = new NavigationPage(new SplashPage());
					}
					if(Device.OS == TargetPlatform.Android)
					{
						Navigation.PushModalAsync(new SplashPage());
					}
				}
			});

			MessagingCenter.Subscribe<ELBENOR.App, bool>(this, "IsLogin", (sender, arg) => {
				if (arg)
				{
					if (Device.OS == TargetPlatform.iOS)
					{
						Detail = new NavigationPage(new SplashPage());
					}
					if (Device.OS == TargetPlatform.Android)
					{
						Navigation.PushModalAsync(new SplashPage());
					}
				}
			});
		}

		void OnItemSelected(object sender, SelectedItemChangedEventArgs e) {
			var item = e.SelectedItem as MasterPageItem;
			if (item != null) {
				// TargetType needs a public parameterless constructor and must derive from Page,
				// or creation or the cast throws.
				Detail = new NavigationPage((Page)Activator.CreateInstance(item.TargetType));
				// Clearing the selection lets the same item fire ItemSelected again.
				masterPage.ListView.SelectedItem = null;
				IsPresented = false;
			}
		}
	}
}
