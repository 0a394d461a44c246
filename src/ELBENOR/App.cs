/*
 * Sets up the app's shared static state and chooses the first page at launch. The constructor
 * checks connectivity and styles the iOS navigation bar. If credentials are stored, it validates
 * them synchronously and routes to the main page, a notification page or the login page. A launch
 * parameter starting with an alert or report prefix opens the notification page and posts a
 * MessagingCenter message for it. OnStart then watches connectivity and swaps the page whenever
 * the connection changes, and iOS badges are cleared on start and resume.
 */
using System;
using Xamarin.Forms;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Badge.Plugin;

namespace ELBENOR
{
    public class App : Application
    { 
        /// <summary>
        /// Shared signed-in user; replaced with the stored user name and password when credentials
        /// exist at launch.
        /// </summary>
        public static User user = new User();

        public static bool IsUserLoggedIn { get; set; }
        public static bool IsLoaded { get; set; }
        public static int GroupSelectedIndex { get; set; }

        public static int ScreenWidth;
        public static int ScreenHeight;

        public static bool NotificationReceived { get; set; }
        public static string GroupName { get; set; }
        public static bool OpenedReport { get; set; }

        public App(string parameters = null)
        {
            OpenedReport = false;
            var isConnected = CrossConnectivity.Current.IsConnected;

            if (!isConnected)
            {
                // Execution continues after this, so the branches below can still replace this
                // page with another.
                MainPage = new NavigationPage(new NoConnectionPage());
            }
            try
            {
                if (Device.OS == TargetPlatform.iOS)
                {
                    // Replaces the whole resource dictionary, then adds one implicit style so
                    // every NavigationPage gets white bar text on a blue bar.
                    Application.Current.Resources = new ResourceDictionary();
                    Style style = new Style(typeof(NavigationPage));

                    Setter setTextColor = new Setter();
                    setTextColor.Property = NavigationPage.BarTextColorProperty;
                    setTextColor.Value = Color.White;

                    Setter setBarBackgroundColour = new Setter();
                    setBarBackgroundColour.Property = NavigationPage.BarBackgroundColorProperty;
                    setBarBackgroundColour.Value = Color.FromRgb(0, 139, 222);

                    style.Setters.Add(setTextColor);
                    style.Setters.Add(setBarBackgroundColour);

                    Application.Current.Resources.Add(style);
                }
                var service = DependencyService.Get<StoreCredentials.ICredentialsService>();
                if (service.DoCredentialsExist())
                {
                    user = new User();
                    user.UserName = service.UserName;
                    user.Password = service.Password;
                    var isValid = false;
                    // Blocks the constructor until validation finishes, while Task.Run keeps the
                    // awaited call itself off the UI thread. An exception here reaches the catch
                    // below, which shows the no-connection page.
                    System.Threading.Tasks.Task.Run(async () => { isValid = await UserHelper.ValidateUser(user); }).Wait();
                    if (isValid)
                    {
                        IsUserLoggedIn = true;
                        IsLoaded = false;
                        if (parameters != null)
                        {
                            // The prefix is matched after lowercasing, so "Alert: x" matches but
                            // "alert:x" without the space does not; the full parameter string is
                            // sent so the receiver can read its content.
                            if (parameters.ToLower().StartsWith("alert: "))
                            {
                                MainPage = new MainNotPage();
                                MessagingCenter.Send(this, "NavToHotflash", parameters);
                                NotificationReceived = true;
                            }
                            else if (parameters.ToLower().StartsWith("report:"))
                            {
                                MainPage = new MainNotPage();
                                MessagingCenter.Send(this, "NavToReportView", parameters);
                                NotificationReceived = true;
                            }
                            else MainPage = new MainPage();
                        }
                        else MainPage = new MainPage();
                    }
                    else
                    {
                        // Credentials are deleted only while online, so a validation that fails
                        // offline keeps them for the next launch.
                        if (isConnected)
                        {
                            IsUserLoggedIn = false;
                            service.DeleteCredentials();
                        }
                        MainPage = new NavigationPage(new LoginPage());
                    }
                }
                else
                {
                    // Without stored credentials, the main page is reached only if IsUserLoggedIn
                    // is already true; otherwise login is shown.
                    if (!IsUserLoggedIn) MainPage = new NavigationPage(new LoginPage());
                    else
                    {
                        if (parameters == null)
                        {
                            MainPage = new NavigationPage(new MainPage());
                        }
                        else
                        {
                            if (parameters.ToLower().StartsWith("alert: "))
                            {
                                MainPage = new NavigationPage(new MainNotPage());
                                // Here the message carries true rather than the parameter text,
                                // and the report branch below matches an "id:" prefix instead of
                                // "report:".
                                MessagingCenter.Send(this, "NavToHotflash", true);
                                NotificationReceived = true;
                            }
                            else if (parameters.ToLower().StartsWith("id:"))
                            {
                                MainPage = new MainNotPage();
                                MessagingCenter.Send(this, "NavToReportView", parameters);
                                NotificationReceived = true;
                            }
                            else MainPage = new NavigationPage(new MainPage());
                        }
                    }
                }
            }
            catch (Exception) { MainPage = new NavigationPage(new NoConnectionPage()); }
        }

        protected override void OnStart()
        {
            // User hasn't connected to the internet
            if (!CrossConnectivity.Current.IsConnected)
            {
                MainPage = new NavigationPage(new NoConnectionPage());
            }

            if (Device.OS == TargetPlatform.iOS)
            {
                CrossBadge.Current.ClearBadge();
            }
            // Each connectivity change rebuilds the page from scratch. Offline shows the
            // no-connection page, and online shows login or the main page depending on
            // IsUserLoggedIn, so any earlier navigation is lost.
            CrossConnectivity.Current.ConnectivityChanged += (s, args) =>
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    MainPage = new NavigationPage(new NoConnectionPage()); 
                    return;
                }
                else
                {
                    if (!IsUserLoggedIn)
                    {
                        IsUserLoggedIn = false;
                        MainPage = new NavigationPage(new LoginPage());
                        return;
                    }
                    MainPage = new MainPage();
                    return;
                }
            }; 

            // Tells subscribers that a session is already active once startup checks are done.
            if (IsUserLoggedIn)
                MessagingCenter.Send(this, "IsLogin", true);
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // The badge is cleared on iOS only, the same as in OnStart.
            if (Device.OS == TargetPlatform.iOS)
            {
                CrossBadge.Current.ClearBadge();
            }
        }
    }
}
