/*
 * Lists users for selection. The constructor shows the loader, fetches users on a background task,
 * adds them to the page's one bound collection on the main thread, and hides the loader. Choosing
 * a row opens that user's detail page.
 */
using System;
using System.Threading.Tasks;
using ELBENOR.Helpers;
using Xamarin.Forms;

namespace ELBENOR.Views
{
    public partial class UserListingPage : ContentPage
    {
        private readonly RangeObservableCollection<User> userListing = new RangeObservableCollection<User>();

        public UserListingPage()
        {
            InitializeComponent();

            var ulm = new BusyIndicatorViewModel();
            userLoader.BindingContext = ulm;
            userListView.ItemsSource = userListing;
            userListView.ItemSelected += OnItemSelected;

            ulm.IsVis = true;
            Task.Run(async () =>
            {
                var users = await UserHelper.GetUsers();
                if (users != null)
                {
                    Device.BeginInvokeOnMainThread(() => userListing.AddRange(users));
                }
                // Runs off the main thread and is also reached when the fetch gives null, so an
                // empty reply still stops the loader.
                ulm.IsVis = false;
            });

            Title = TitleHelper.setTitle(Title);
        }

        public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as User;
            if (item != null)
            {
                Navigation.PushAsync(new UserDetailPage(item.UserName));
                // Clearing the selection lets the same user be chosen again, since ItemSelected
                // fires only on a change. The clear raises ItemSelected with null, which the null
                // check ignores.
                userListView.SelectedItem = null;
            }
        }

        public class User
        {
            public string UserName { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
        }
    }
}
