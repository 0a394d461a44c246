/*
 * Builds the app's side menu: a fixed set of menu items, a group picker filled from the current
 * user's groups, and the rules that show the Schedule and Admin entries only for suitable groups.
 * The constructor creates every item once, then subscribes to MessagingCenter messages. A message
 * from the splash page selects a group by index. Messages from the app select a group named in a
 * notification and open the alert or report view. SetContent is the shared path for a group
 * change: it records the group in App's static fields, rebuilds the menu through setPages, shows a
 * fresh SectionsPage and reloads its sections in the background. Logout deletes stored credentials
 * and makes a login page the new root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace ELBENOR
{
    public partial class MasterPage : ContentPage
    {
        /// <summary>
        /// Exposes the XAML-defined list outside the class; the constructor binds it to
        /// masterPageItems.
        /// </summary>
        public ListView ListView { get { return mpListView; } }

        public Picker MPGroupPicker { get { return GroupPicker; } }

        /// <summary>
        /// The bound collection is observable, so the Remove and Add calls in setPages update the
        /// visible menu directly.
        /// </summary>
        public ObservableCollection<MasterPageItem> masterPageItems; 

		/// <summary>
		/// Each item is created once in the constructor and kept here, so setPages can remove and
		/// re-add the same instances by reference.
		/// </summary>
		public  MasterPageItem schedulePage;
		public  MasterPageItem adminPage;
        public  MasterPageItem homePage;
        public  MasterPageItem myReportsPage;
        public  MasterPageItem aboutPage;
        public  MasterPageItem contactPage;
        public  MasterPageItem faqPage;
        public  MasterPageItem supportPage;
        public  MasterPageItem alertPage;

        /// <summary>
        /// ObservableCollection.Remove returns false for an item it does not hold, so this is
        /// harmless when some entries are already absent.
        /// </summary>
        void removeAllPages()
        {
            masterPageItems.Remove(homePage);
            masterPageItems.Remove(alertPage);
            masterPageItems.Remove(myReportsPage);
            masterPageItems.Remove(aboutPage);
            masterPageItems.Remove(contactPage);
            masterPageItems.Remove(faqPage);
            masterPageItems.Remove(supportPage);
            masterPageItems.Remove(schedulePage);
            masterPageItems.Remove(adminPage);
        }

        /// <summary>
        /// Rebuilds the menu in a fixed order: Home, Alerts, My Reports, About, Contact, FAQ,
        /// Schedule only if hasSchedule, Support, then Admin only if isAdmin. Example: role
        /// "AdminWithLinking" with ViewSchedule false gives eight items, ending Support, Admin.
        /// </summary>
        void setPages(bool isAdmin, bool hasSchedule = false)
        {
            removeAllPages();
            masterPageItems.Add(homePage);
            masterPageItems.Add(alertPage);
            masterPageItems.Add(myReportsPage);
            masterPageItems.Add(aboutPage);
            masterPageItems.Add(contactPage);
            masterPageItems.Add(faqPage);
            if(hasSchedule) masterPageItems.Add(schedulePage);
            masterPageItems.Add(supportPage);
            if (isAdmin) 
                masterPageItems.Add(adminPage);
        }

        public MasterPage()
        {
            // Read once and used by the handlers below to choose which picker event applies a
            // group, and whether notification handlers call SetContent.
            var os = Device.OS;

            //ensures masterpage has visible background
            BackgroundColor = Color.FromRgb(140, 160, 179);

            // Must run before mpListView and GroupPicker are used, since both come from the XAML.
            InitializeComponent();

            masterPageItems = new ObservableCollection<MasterPageItem>();

			homePage = new MasterPageItem
				{
					Title = "Home",
                    IconSource = "home.png",
					TargetType = typeof(SectionsPage)
				};
			masterPageItems.Add(homePage);

            alertPage = new MasterPageItem
            {
                Title = "Alerts",
                IconSource = "alert.png",
                TargetType = typeof(ELBENOR.Views.HotflashPage)
            };

            masterPageItems.Add(alertPage);

            myReportsPage = new MasterPageItem
            {
                Title = "My Reports",
                IconSource = "myreports.png",
                TargetType = typeof(MyReportsPage)
            };

            masterPageItems.Add(myReportsPage);

            aboutPage = new MasterPageItem
            {
                Title = "About",
                IconSource = "about.png",
                TargetType = typeof(AboutPage)
            };

            masterPageItems.Add(aboutPage);

            contactPage = new MasterPageItem
            {
                Title = "Contact",
                IconSource = "contact.png",
                TargetType = typeof(ContactPage)
            };

            masterPageItems.Add(contactPage);

            faqPage = new MasterPageItem
            {
                Title = "FAQ",
                IconSource = "faq.png",
                TargetType = typeof(FAQPage)
            };

            masterPageItems.Add(faqPage);

            supportPage = new MasterPageItem
            {
                Title = "Support",
                IconSource = "support.png",
                TargetType = typeof(ELBENOR.Views.SupportPage)
            };

            masterPageItems.Add(supportPage);

			schedulePage = new MasterPageItem
			{
				Title = "Schedule",
                IconSource = "calendar.png",
				TargetType = typeof(ELBENOR.Views.SchedulePage)
			};

			masterPageItems.Add(schedulePage);

			adminPage = new MasterPageItem
			{
                Title = "Admin",
                IconSource = "admin.png",
				TargetType = typeof(ELBENOR.Views.UserListingPage)
			};

			// All nine items are listed only briefly; the setPages call near the end of the
			// constructor trims the menu to the selected group.
			masterPageItems.Add(adminPage);

            ListView.ItemsSource = masterPageItems;
            ListView.BackgroundColor = Color.White;

            // Picker entries follow the order of App.user.Groups, so a picker index is also an
            // index into groups; the ElementAtOrDefault lookup below relies on this.
            List<Group> groups = App.user.Groups;
            foreach (var item in groups) {
                GroupPicker.Items.Add(item.GroupName);
            }

            //  if there's a badge notification, set the correct group in the masterpage
            MessagingCenter.Subscribe<SplashPage, int>(this, "SelectedIndex", (sender, arg) => {
                // The splash page sends a picker index; the group is then found by the name shown
                // at that index.
                GroupPicker.SelectedIndex = arg;
                Group selected = groups.First(x => x.GroupName.Equals(GroupPicker.Items[GroupPicker.SelectedIndex]));

                bool isAdmin = false;
                // Both "Admin" and "AdminWithLinking" roles count as admin here and in every other
                // role check in this class.
                if (selected.GroupRole == "Admin" || selected.GroupRole == "AdminWithLinking")
                {
                    isAdmin = true;
                }
                setPages(isAdmin, selected.ViewSchedule);
                // On Android, SetContent runs only when this page's parent is the app's main page;
                // it also records the group and replaces the detail with SectionsPage.
                if (os == TargetPlatform.Android && Parent == Application.Current.MainPage) SetContent(masterPageItems, schedulePage, adminPage, groups);
            });

			//Navigate to the hotspot view screen if a notification is received
			MessagingCenter.Subscribe<App, string>(this, "NavToHotflash", (sender, arg) => {
                // Makes SetContent treat the main page as MainNotPage.
                App.NotificationReceived = true;
                // The payload is comma-separated; the first field whose trimmed text starts with
                // "group:" is taken without that prefix. Example: "id:7,group:North;South" gives
                // "North;South", which is then split on ';'.
                var notificationGroupName = arg.Split(',').ToList().First(x => x.Trim().StartsWith("group:")).Replace("group:", string.Empty);

                //  if notification sent to more than one group, test each one.
                List<string> notificationGroupNames = notificationGroupName.Split(';').ToList();
                if(notificationGroupNames == null || notificationGroupNames.Count < 1)
                {
                    notificationGroupNames.Add(notificationGroupName);
                }

                //  if user changes group in masterpage list (before checking each group in user profile), then notification works well
                var masterpageGroup = App.user.DefaultGroup;
                // The user's default group wins when the notification lists it. Otherwise the
                // first notification group, in payload order, that matches one of the user's
                // groups is selected.
                var foundGroup = false;
                if (notificationGroupNames.Contains(masterpageGroup))
                {
                    foundGroup = true;
                    GroupPicker.SelectedIndex = GroupPicker.Items.IndexOf(masterpageGroup);
                }
                //  if user does not change group in masterpage, then go through each of profile's group names
                else
                {
                    // The inner break stops at the first matching user group, and the outer break
                    // stops the scan once any group is found.
                    foreach (var notiGroupValue in notificationGroupNames)
                    {
                        foreach (Group group in groups)
                        {
                            if (notiGroupValue == group.GroupName)
                            {
                                GroupPicker.SelectedIndex = GroupPicker.Items.IndexOf(group.GroupName);
                                foundGroup = true;
                                break;
                            }
                        }
                        if (foundGroup)
                            break;
                    }
                }      
                // When no group matched, the picker and menu stay as they were, but the alert view
                // is still opened below.
                if (foundGroup && os == TargetPlatform.Android && Parent == Application.Current.MainPage) SetContent(masterPageItems, schedulePage, adminPage, groups);

                // The new detail is set on the main page taken as MainNotPage.
                NavigationPage hotflashViewNavPage = new NavigationPage(new Views.HotflashPage());
                (Application.Current.MainPage as MainNotPage).Detail = hotflashViewNavPage;
			});

            //  Does similar to above for report comments and alertFlag attribute
            MessagingCenter.Subscribe<App, string>(this, "NavToReportView", (sender, arg) => {
                // Strips the "REPORT:", "report:" and "group:" markers, then takes the third comma
                // field as the group list. Example: "REPORT:12,abc,group:North;South" becomes
                // "12,abc,North;South", and field 2 is "North;South".
                var notificationGroupName = arg.Replace("REPORT:", string.Empty).Replace("report:", string.Empty).Replace("group:", string.Empty).Split(',')[2].Replace("group:", string.Empty);
                App.NotificationReceived = true;
                List<string> notificationGroupNames = notificationGroupName.Split(';').ToList();
                if (notificationGroupNames == null || notificationGroupNames.Count < 1)
                {
                    notificationGroupNames.Add(notificationGroupName);
                }
                // Chooses the group by the same rule as the alert handler.
                var masterpageGroup = App.user.DefaultGroup;
                var foundGroup = false;
                if (notificationGroupNames.Contains(masterpageGroup))
                {
                    foundGroup = true;
                    GroupPicker.SelectedIndex = GroupPicker.Items.IndexOf(masterpageGroup);
                }
                else
                {
                    foreach (var notiGroupValue in notificationGroupNames)
                    {
                        foreach (Group group in groups)
                        {
                            if (notiGroupValue == group.GroupName)
                            {
                                GroupPicker.SelectedIndex = GroupPicker.Items.IndexOf(group.GroupName);
                                foundGroup = true;
                                break;
                            }
                        }
                        if (foundGroup)
                            break;
                    }
                }
                if (foundGroup && os == TargetPlatform.Android && Parent == Application.Current.MainPage) SetContent(masterPageItems, schedulePage, adminPage, groups);
                // The whole, unstripped payload is passed to the report view.
                NavigationPage reportViewNavPage = new NavigationPage(new Views.ReportViewPage(arg));
                (Application.Current.MainPage as MainNotPage).Detail = reportViewNavPage;
            });

            //  used when admin user logs out and back in, make sure to get all values again.
            //  for schedule and admin pages, for example
            if (App.user.DefaultGroup != null && !App.IsLoaded)
            {
                // Runs only on the first construction after a load, and only when the user has a
                // default group. The default group's position is used unless an index is already
                // selected.
                if (GroupPicker.SelectedIndex < 0)
                {
                    GroupPicker.SelectedIndex = GroupPicker.Items.IndexOf(App.user.DefaultGroup);
                }
                
                Group selectedGroup = groups.First(x => x.GroupName.Equals(GroupPicker.Items[GroupPicker.SelectedIndex]));
                bool isAdmin = false;
                if (selectedGroup.GroupRole == "Admin" || selectedGroup.GroupRole == "AdminWithLinking")
                {
                    isAdmin = true;
                }
                setPages(isAdmin, selectedGroup.ViewSchedule);

                // Stores the selection in App's static fields, where SetContent also writes it, so
                // other pages can read the current group.
                App.GroupSelectedIndex = GroupPicker.SelectedIndex;
                App.GroupName = selectedGroup.GroupName;
                App.IsLoaded = true;

                // BIV is shown and SLV hidden while sections load; the catch lets the flags switch
                // back even when loading throws.
                SectionsPage.BIV.IsVis = true;
                SectionsPage.SLV.IsVis = false;

                Task.Run(async () => {

                    try
                    {
                        await SectionHelper.GetSectionsForGroup(App.user.DefaultGroup);
                    }
                    catch (Exception ex)
                    {
                    }

                    SectionsPage.BIV.IsVis = false;
                    SectionsPage.SLV.IsVis = true;
                });
            }
            else if (!App.IsLoaded)
            {
                // With no default group, the first picker entry is selected.
                GroupPicker.SelectedIndex = 0;
                App.GroupSelectedIndex = GroupPicker.SelectedIndex;
                App.IsLoaded = true;
            }
            //  the menu follows the picked group's role, or else the app's group's, when the app was already loaded
            Group shownGroup = groups.ElementAtOrDefault(GroupPicker.SelectedIndex) ?? groups.FirstOrDefault(x => x.GroupName == App.GroupName);
            setPages(shownGroup?.GroupRole == "Admin" || shownGroup?.GroupRole == "AdminWithLinking", shownGroup?.ViewSchedule == true);

            
            // On iOS every selection change applies the group at once. These handlers are attached
            // only after the constructor has set its own selection, so that selection does not
            // trigger them.
            if(os == TargetPlatform.iOS)
            {
                GroupPicker.SelectedIndexChanged += (sender, args) => {
                    SetContent(masterPageItems, schedulePage, adminPage, groups);                    
                };
            }

            // On Android the choice is applied when the picker loses focus.
            if(os == TargetPlatform.Android)
            {
                GroupPicker.Unfocused += (sender, args) =>
                {
                    SetContent(masterPageItems, schedulePage, adminPage, groups);
                };
            }
        }

        /// <summary>
        /// The parameters shadow the fields of the same names; every caller in this class passes
        /// those fields.
        /// </summary>
        public void SetContent(ObservableCollection<MasterPageItem> masterPageItems, MasterPageItem schedulePage, MasterPageItem adminPage, List<Group> groups)
        {
            // App.GroupSelectedIndex and App.GroupName are updated from the picker before the menu
            // and detail change.
            string selectedGroup = GroupPicker.Items[GroupPicker.SelectedIndex];
            App.GroupSelectedIndex = GroupPicker.SelectedIndex;
            App.GroupName = selectedGroup;

            var group = groups.First(x => x.GroupName.Equals(selectedGroup));

            bool isAdmin = false;

            if (group.GroupRole == "Admin" || group.GroupRole == "AdminWithLinking")
            {
                isAdmin = true;
            }
            setPages(isAdmin, group.ViewSchedule);

            NavigationPage navPage = new NavigationPage(new SectionsPage());

            try
            {
                // With NotificationReceived set, the main page is taken as MainNotPage. If it is
                // another type, `as` yields null and the Detail assignment throws, so the catch
                // sets the detail on MainPage instead.
                if (App.NotificationReceived)
                {
                    (Application.Current.MainPage as MainNotPage).Detail = navPage;
                }
                else
                {
                    (Application.Current.MainPage as MainPage).Detail = navPage;
                }
            }
            catch(Exception ex)
            {
                (Application.Current.MainPage as MainPage).Detail = navPage;
            }

            // Shows the BIV flag and hides SLV until the background load below finishes.
            SectionsPage.BIV.IsVis = true;
            SectionsPage.SLV.IsVis = false;

            // Loads the chosen group's sections off the UI thread, then switches the two
            // visibility flags back.
            Task.Run(async () => {
                await SectionHelper.GetSectionsForGroup(selectedGroup);

                SectionsPage.BIV.IsVis = false;
                SectionsPage.SLV.IsVis = true;
            });

            //hide master page
            MessagingCenter.Send(this, "IsPresented", "true");

            // Broadcasts the chosen group name to subscribers of "SelectedGroup".
            MessagingCenter.Send(this, "SelectedGroup", selectedGroup);
        }

        //  designates user has logged out and deletes credentials that autofill login
        private void OnLogoutButtonClicked(object sender, EventArgs e)
        {
            // The flag is cleared first, before the stored credentials are removed.
            App.IsUserLoggedIn = false;
            StoreCredentials.ICredentialsService api = DependencyService.Get<StoreCredentials.ICredentialsService>();
            // Credentials are deleted only when the platform service reports that they exist.
            if (api.DoCredentialsExist())
            {
                api.DeleteCredentials();
            }
            LoginPage login = new LoginPage();

            // The login page becomes the root of a new NavigationPage with no back button, so the
            // menu and earlier pages are no longer reachable.
            NavigationPage.SetHasBackButton(login, false);
            Application.Current.MainPage = new NavigationPage(login);
        }
    }
}
