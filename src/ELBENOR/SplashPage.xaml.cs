/*
 * Lets the user pick one of their groups, records the choice on App and announces it through
 * MessagingCenter. The picker is filled from App.user.Groups in the constructor, so App.user must
 * be set before this page is built. On Android the choice is applied as soon as the index changes,
 * and the modal page is popped. On iOS it is applied when the picker loses focus with an item
 * selected. The main page's detail is then replaced with the scheduling grid or the sections page,
 * while sections load in the background.
 */
using ELBENOR.Helpers;
using ELBENOR.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ELBENOR
{
	public partial class SplashPage : ContentPage
	{
        public SplashPage()
		{
			InitializeComponent ();

            // populate the picker with the correct info.
            foreach (var grp in App.user.Groups)
            {
                // Items keep the order of App.user.Groups, so the picker index is also the group's
                // position there.
                SplashGroupPicker.Items.Add(grp.GroupName);
            }
        }

        private async void setContentAndroid()
        {
            Navigation.PopModalAsync();

            var selectedGroup = SplashGroupPicker.Items[SplashGroupPicker.SelectedIndex];
            // Index and name are stored on App before the messages go out, so receivers can read
            // either one.
            App.GroupSelectedIndex = SplashGroupPicker.SelectedIndex;
            App.GroupName = selectedGroup;

            MessagingCenter.Send<SplashPage, int>(this, "SelectedIndex", SplashGroupPicker.SelectedIndex);
            MessagingCenter.Send<SplashPage, string>(this, "SelectedGroup", selectedGroup);
        }

        void SplashGroupPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (Device.OS == TargetPlatform.Android)
            {
                setContentAndroid();
            }
        }    

        private async void setContentiOS()
        {
            var selectedGroup = SplashGroupPicker.Items[SplashGroupPicker.SelectedIndex];

            App.GroupSelectedIndex = SplashGroupPicker.SelectedIndex;
            App.GroupName = selectedGroup;

            // get the current MainPage and change the content for it.
            var currentPage = (MainPage)Application.Current.MainPage;
            // Only the exact name "SCHEDULING GRID" opens the schedule page, and every other group
            // opens the sections page.
            if (selectedGroup == "SCHEDULING GRID")
            {
                // show schedule grid
                var schedulePage = new SchedulePage();
                currentPage.Detail = new NavigationPage(schedulePage);
                schedulePage.Title = TitleHelper.setTitle("SCHEDULING GRID");
            }
            else
            {
                var sectionsPage = new SectionsPage();
                currentPage.Detail = new NavigationPage(sectionsPage);
                sectionsPage.Title = TitleHelper.setTitle("Home");           
            }

            // These two lines show the loader and hide the list on SectionsPage's shared static
            // view models. The background task swaps them back once GetSectionsForGroup finishes.
            SectionsPage.BIV.IsVis = true;
            SectionsPage.SLV.IsVis = false;

            Task.Run(async () =>
            {
                await SectionHelper.GetSectionsForGroup(selectedGroup);

                SectionsPage.BIV.IsVis = false;
                SectionsPage.SLV.IsVis = true;
            });

            // The "true" string is sent as the IsPresented message payload.
            MessagingCenter.Send<SplashPage, string>(this, "IsPresented", "true");
            MessagingCenter.Send<SplashPage, string>(this, "SelectedGroup", selectedGroup);
            MessagingCenter.Send<SplashPage, int>(this, "SelectedIndex", SplashGroupPicker.SelectedIndex);
        }

        void SplashGroupPicker_OnUnfocused(object sender, FocusEventArgs e)
        {
            // On iOS the handler waits until the picker closes, and applies the choice only when
            // an item is selected (index 0 or more).
            if (Device.OS == TargetPlatform.iOS && SplashGroupPicker.SelectedIndex >= 0)
            {
                setContentiOS();
            }
        }

        // need to add this function so that the back button on the Android device doesn't return back to the same screen
        // just letting them back will completely break the app and will make it unusable. 
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
