using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ELBENOR.Helpers;
using ELBENOR.ViewModels;

using System.Threading.Tasks;
using ELBENOR.Models;

namespace ELBENOR.Views
{
	public partial class UserDetailPage : ContentPage
    {
		public UserDetails userDetails = new UserDetails();
        /// <summary>
        /// Static, so opening another UserDetailPage clears and refills the roles shown by this
        /// one.
        /// </summary>
        public static RangeObservableCollection<string> RoleListing = new RangeObservableCollection<string> {};


        public UserDetailPage(string userName)
		{   	

					
			InitializeComponent ();

            var ulm = new UserDetailPageViewModel();

            userDetailLoader.BindingContext = ulm;

			groupListView.ItemsSource = RoleListing;

            ulm.IsVis = true;

            //LOADING THE DATA FIRST, THEN HIDING THE LOADER
            Task.Run(async () => {
                try
                {
                    await LoadUserDetail(userName);
                }
                finally
                {
                    ulm.IsVis = false;
                }
            });

			EmailButton.Clicked += EmailButton_Clicked;
			PhoneButton.Clicked += PhoneButton_Clicked;

            //SETTING THE TITLE VIA THE HELPER
			Title = TitleHelper.setTitle(Title);
		}

		void PhoneButton_Clicked(object sender, EventArgs e)
		{
			// userDetails starts empty, so taps before loading finishes do nothing.
			if (!String.IsNullOrEmpty(userDetails.Phone))
			{
                try
                {
                    // A malformed number makes the Uri constructor throw; that is swallowed.
                    Device.OpenUri(new Uri(String.Format("tel:{0}", userDetails.Phone)));
                }
                catch (Exception)
                {
                    //DO NOTHINGS
                }
			}
		}

		void EmailButton_Clicked(object sender, EventArgs e)
		{
			if (!String.IsNullOrEmpty(userDetails.Email))
			{
                try
                {
                    Device.OpenUri(new Uri(String.Format("mailto:{0}", userDetails.Email)));
                }
                catch (Exception)
                {
                    //DO NOTHINGS
                }
			}
		}

        //GETTING USER DETAIL
		async Task<bool> LoadUserDetail(string userName)
		{
            //WIPE THE LISTING BEFORE WE PUT IN THE NEW DATA
			Device.BeginInvokeOnMainThread(() => RoleListing.RemoveAll());

            //GETTING DATA IN A TASK
			Task.Run(async () =>
			{
                // Wait() blocks the calling thread, so LoadUserDetail must run off the UI thread,
                // as the constructor's Task.Run does. A null result becomes an empty UserDetails
                // so later code needs no null check.
                userDetails = await UserHelper.GetUserDetail(userName) ?? new UserDetails();
			}).Wait();
            
            //WE ARE DONE WITH THE DATA, NOW ON TO UPDATING THE VIEWS.
			Device.BeginInvokeOnMainThread(() => 
			{
				//SETTING THE TEXT BINDING
				detailView.BindingContext = userDetails;
				// Roles is null when the response has none.
				if (userDetails.Roles != null) RoleListing.AddRange(userDetails.Roles);	
			});

			return true;
		}
    }
}
