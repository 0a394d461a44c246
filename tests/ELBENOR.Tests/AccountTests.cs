/*
 * Drives the app through the text phone against a Service fixture shared in the xUnit collection
 * "app". The tests cover the sign-in screens, the stored credentials file, group choice, logout
 * and loss of connection. Most tests open a RunningApp, read its Screen text and send commands
 * such as type, tap, pick and menu, each of which returns the new screen. The last two tests build
 * a Phone directly after pointing HOME at a fresh folder. Credentials gives where the stored file
 * lies under a given home folder.
 */
using System.IO;
using ELBENOR.Droid;
using Plugin.Connectivity;
using Xamarin.Forms.Platform;
using Xunit;

namespace ELBENOR.Tests
{
    [Collection("app")]
    public class AccountTests
    {
        readonly Service service;
        public AccountTests(Service service) { this.service = service; }

        /// <summary>
        /// Matches the file CredentialsService writes, because on Linux .NET puts local application
        /// data in $HOME/.local/share when XDG_DATA_HOME is unset, which the last test ensures.
        /// </summary>
        static string Credentials(string home) => Path.Combine(home, ".local/share/ELBENOR/credentials");

        [Fact]
        public void StartWithoutStoredCredentialsShowsLogin()
        {
            using (var phone = new RunningApp(service))
            {
                Assert.StartsWith("== ELBENOR ==", phone.Screen);
                Assert.Contains("usernameEntry: (username)", phone.Screen);
                Assert.Contains("[Login]", phone.Screen);
            }
        }

        [Fact]
        public void StartWithStoredCredentialsOpensMainPageWithGroupChoice()
        {
            using (var phone = RunningApp.Reopened(service))
            {
                Assert.Contains("SplashGroupPicker: Touch to Select Group [North | South]", phone.Screen);
                Assert.Contains("== Home - South ==", phone.Do("pick SplashGroupPicker South"));
                // A second app on the same home folder, given the extra text argument, still shows
                // the picker with both groups, so the South choice from the first run is not kept
                // there.
                using (var other = new RunningApp(service, phone.Home, "Reports updated"))
                    Assert.Contains("SplashGroupPicker: Touch to Select Group [North | South]", other.Screen);
            }
        }

        [Fact]
        public void StartWithStoredCredentialsThatNoLongerValidateDeletesThemAndShowsLogin()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.GetDirectoryName(Credentials(home)));
            // Stores anna with a password the service no longer accepts. Starting must delete the
            // file and fall back to the login page.
            File.WriteAllLines(Credentials(home), new[] { "anna", "old-password" });
            using (var phone = new RunningApp(service, home))
            {
                Assert.Contains("[Login]", phone.Screen);
                Assert.False(File.Exists(Credentials(home)));
            }
        }

        [Fact]
        public void StartWithStoredCredentialsAndNoServiceShowsNoConnection()
        {
            // The service address points at port 9 on the local machine, where the test expects
            // nothing to answer, so a start with stored credentials must end on the no-connection
            // page.
            using (var phone = RunningApp.Reopened(service, serviceUrl: "http://127.0.0.1:9"))
                Assert.Contains("No internet connection", phone.Screen);
        }

        [Fact]
        public void WrongPasswordShowsLoginFailedAndClearsThePassword()
        {
            using (var phone = new RunningApp(service))
            {
                phone.Do("type usernameEntry anna");
                phone.Do("type passwordEntry wrong");
                var screen = phone.Do("tap Login");
                Assert.Contains("Login failed", screen);
                Assert.Contains("passwordEntry: (password)", screen);
                // After a failed sign-in the password box shows its placeholder again and no
                // credentials file has been written.
                Assert.False(File.Exists(Credentials(phone.Home)));
            }
        }

        [Fact]
        public void SignInListsTheGroupsAndPickingOneShowsHomeInDisplayOrder()
        {
            using (var phone = new RunningApp(service))
            {
                phone.Do("type usernameEntry anna");
                phone.Do("type passwordEntry north-star");
                Assert.Contains("SplashGroupPicker: Touch to Select Group [North | South]", phone.Do("tap Login"));
                var home = phone.Do("pick SplashGroupPicker South");
                Assert.DoesNotContain("SplashGroupPicker", home);
                Assert.Contains("== Home - South ==", home);
                // Sections appear as "  - Name | Description" lines, so matching two adjacent
                // lines checks both their content and their order: Finance must come directly
                // before People.
                Assert.Contains("  - Finance | Budgets and invoices\n  - People | Staff lists", home);
                Assert.Contains("  - Budgets | Yearly budgets\n  - Invoices | Open invoices", phone.Do("tap Finance"));
                // The file written on sign-in must carry exactly the owner read and write bits
                // that SaveCredentials requests.
                Assert.Equal(UnixFileMode.UserRead | UnixFileMode.UserWrite, File.GetUnixFileMode(Credentials(phone.Home)));
            }
        }

        [Fact]
        public void RegisterShowsTheRegisterPage()
        {
            using (var phone = new RunningApp(service))
                Assert.Contains("RegisterWebView: " + Constants.RegisterUri, phone.Do("tap Register"));
        }

        [Fact]
        public void ForgotShowsTheForgotPasswordPage()
        {
            using (var phone = new RunningApp(service))
                Assert.Contains("ForgotPasswordWebView: " + Constants.ForgotPwdUri, phone.Do("tap Forgot?"));
        }

        [Fact]
        public void LogoutDeletesStoredCredentialsAndShowsLoginAndTheNextUserSeesTheGroupTheyPick()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                foreach (var command in new[] { "menu", "pick GroupPicker South", "menu" }) phone.Do(command);
                Assert.Contains("[Login]", phone.Do("tap Logout"));
                Assert.False(File.Exists(Credentials(phone.Home)));
                // A fresh start on the same home folder must also show login, which confirms that
                // nothing stored survives the logout.
                using (var restarted = new RunningApp(service, phone.Home)) Assert.Contains("[Login]", restarted.Screen);
                foreach (var command in new[] { "type usernameEntry carla", "type passwordEntry east-gate", "tap Login" }) phone.Do(command);
                // The full expected start of the screen checks the title, the toolbar and exactly
                // which sections North lists for carla, in order, rather than anything left over
                // from anna's South choice.
                Assert.Contains("== Home - North ==\ntoolbar: Logo\nsectionListView:\n  - Operations | Daily operations\n  - Sales | Sales figures\n", phone.Do("pick SplashGroupPicker North"));
            }
        }

        [Fact]
        public void LosingTheConnectionShowsNoConnectionAndComingBackShowsTheMainPage()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                Assert.Contains("No internet connection", phone.Do("offline"));
                Assert.Contains("== Home - North ==", phone.Do("online"));
                phone.Do("menu");
                phone.Do("tap Logout");
                Assert.Contains("No internet connection", phone.Do("offline"));
                Assert.Contains("[Login]", phone.Do("online"));
                foreach (var command in new[] { "type usernameEntry carla", "type passwordEntry east-gate", "tap Login", "pick SplashGroupPicker North", "offline" }) phone.Do(command);
                Assert.Contains("== Home - North ==", phone.Do("online"));
                var menu = phone.Do("menu");
                Assert.Contains("  - Schedule", menu);
                // After carla signs in and reconnects, the rebuilt menu must show Schedule and no
                // Admin entry.
                Assert.DoesNotContain("Admin", menu);
            }
        }

        [Fact]
        public void StartingOfflineShowsNoConnection()
        {
            System.Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
            var connectivity = (ConnectivityImplementation)CrossConnectivity.Current;
            // A fresh empty HOME means no stored credentials, and marking connectivity offline
            // before the app is created makes the first screen the no-connection page. Going
            // online at the end also leaves the process-wide flag connected for later tests.
            connectivity.IsConnected = false;
            var phone = new Phone(new StringWriter());
            Assert.Contains("No internet connection", phone.Start(MainActivity.OnCreate(phone, null)));
            Assert.Contains("[Login]", phone.Do("online"));
        }

        [Fact]
        public void SigningInAfterAStartWithAnOldStoredPasswordStoresTheNewOne()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            System.Environment.SetEnvironmentVariable("HOME", home);
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Directory.CreateDirectory(Path.GetDirectoryName(Credentials(home)));
            // Clears XDG_DATA_HOME so that .NET places local application data under HOME, matching
            // Credentials(home). Then stores anna with an outdated password before starting
            // offline.
            File.WriteAllLines(Credentials(home), new[] { "anna", "old-password" });
            ((ConnectivityImplementation)CrossConnectivity.Current).IsConnected = false;
            var phone = new Phone(new StringWriter());
            Assert.Contains("No internet connection", phone.Start(MainActivity.OnCreate(phone, null)));
            phone.Do("online");
            foreach (var command in new[] { "type usernameEntry anna", "type passwordEntry north-star", "tap Login" }) phone.Do(command);
            // Signing in with the new password after the offline start overwrites the stored file
            // with the new pair, name first.
            Assert.Equal(new[] { "anna", "north-star" }, File.ReadAllLines(Credentials(home)));
            foreach (var command in new[] { "pick SplashGroupPicker North", "menu" }) phone.Do(command);
            Assert.Contains("[Login]", phone.Do("tap Logout"));
        }
    }
}
