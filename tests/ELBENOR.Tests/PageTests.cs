/*
 * Drives a signed-in app through its menu pages and checks the text each screen prints. The
 * accounts anna (North, shown with Schedule and Admin) and ben (South) come from the stub service
 * shared by the "app" collection. Most tests open "menu" before tapping an entry, because the
 * entries are only reachable from the menu screen. Two tests call app code directly inside the
 * test process: ScheduleHelper, with a static App.user set first, and Constants.
 */
using System.Linq;
using System.Threading.Tasks;
using ELBENOR.Helpers;
using Xunit;

namespace ELBENOR.Tests
{
    [Collection("app")]
    public class PageTests
    {
        readonly Service service;
        public PageTests(Service service) { this.service = service; }

        /// <summary>
        /// Cuts the screen at the menu list so that asserts ignore lines above it, such as the
        /// group picker, which names both groups. If "mpListView:" is absent, IndexOf returns -1
        /// and Substring throws.
        /// </summary>
        static string MenuItems(string menu) => menu.Substring(menu.IndexOf("mpListView:"));

        [Fact]
        public void GroupChoiceSetsTheMenuByRoleAndShowsThatGroupsHome()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                // In North, anna's menu has Schedule and Admin. After switching to South, both
                // disappear, so these entries depend on the user and the group, not on the user
                // alone.
                var north = MenuItems(phone.Do("menu"));
                Assert.Contains("  - Schedule", north);
                Assert.Contains("  - Admin", north);
                // Picking a group from the menu screen lands on that group's home page with its
                // section list.
                var home = phone.Do("pick GroupPicker South");
                Assert.Contains("== Home - South ==", home);
                Assert.Contains("  - Finance | Budgets and invoices\n  - People | Staff lists", home);
                var south = MenuItems(phone.Do("menu"));
                Assert.DoesNotContain("Schedule", south);
                Assert.DoesNotContain("Admin", south);
            }
            // ben gets Admin in South, where anna does not.
            using (var phone = RunningApp.SignedIn(service, "ben", "south-wind", "South"))
                Assert.Contains("  - Admin", MenuItems(phone.Do("menu")));
        }

        [Fact]
        public void AlertsShowOneCardPerAlertOrNoAlerts()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                phone.Do("menu");
                var alerts = phone.Do("tap Alerts");
                // Each alert card prints its title, date and body as indented lines, and an image
                // line only when the alert has one. The second card has no image line.
                Assert.Contains("Storm warning\n  12/08/2026\n  Deliveries may be late on Friday.\n  [image https://portal.example/img/storm.png]", alerts);
                Assert.Contains("New report\n  12/01/2026\n  The weekly summary now covers all stores.", alerts);
                Assert.DoesNotContain("No Alerts", alerts);
                phone.Do("menu");
                phone.Do("pick GroupPicker South");
                phone.Do("menu");
                // South has no alerts, so the placeholder card is shown in place of any list.
                Assert.Contains("No Alerts\n  There are no alerts at this time", phone.Do("tap Alerts"));
            }
        }

        [Fact]
        public void AlertNotificationOpensAlertsWithItsGroupPicked()
        {
            // The notification's group decides both the page and the picked group, even though
            // anna last signed in with North.
            using (var phone = RunningApp.Reopened(service, "alert: Deliveries resume,group:South"))
            {
                Assert.Contains("== Alerts - South ==", phone.Screen);
                Assert.Contains("No Alerts\n  There are no alerts at this time", phone.Screen);
                var menu = phone.Do("menu");
                // The picker line shows the selected group followed by all options.
                Assert.Contains("GroupPicker: South [North | South]", menu);
                Assert.DoesNotContain("Schedule", MenuItems(menu));
                Assert.DoesNotContain("Admin", MenuItems(menu));
            }
        }

        /// <summary>
        /// Each row gives a menu page, text expected on it, and a link on it. Tapping the link
        /// prints an "open:" line and then reprints the same page, which EndsWith(shown) checks.
        /// </summary>
        [Theory]
        [InlineData("About", "Reports for the North region.", "https://portal.example/north")]
        [InlineData("Contact", "or call 555-0199.", "mailto:north@elbenor.example")]
        [InlineData("FAQ", "Where are older reports?", "https://portal.example/archive")]
        public void InfoPagesShowTheGroupsTextAndOpenLinksOutside(string page, string text, string link)
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                phone.Do("menu");
                var shown = phone.Do("tap " + page);
                Assert.Contains(text, shown);
                var tapped = phone.Do("tap " + link);
                Assert.StartsWith("open: " + link + "\n", tapped);
                Assert.EndsWith(shown, tapped);
            }
        }

        [Fact]
        public async Task ScheduleShowsItsPageAndTheFullScheduleIsSortedByStart()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                phone.Do("menu");
                // The schedule page is a web view whose address carries an id parameter.
                Assert.Contains("myWebView: https://schedule.example/MobileSchedule/Index?id=", phone.Do("tap Schedule"));
            }
            // GetFullSchedule runs in the test process, not in the phone, so the static user must
            // be set first. The three entries are expected in start order: days 14, 18 and 21.
            App.user = new User { UserName = "anna", Password = "north-star" };
            var schedule = await ScheduleHelper.GetFullSchedule();
            Assert.Equal(new[] { 14, 18, 21 }, schedule.Select(s => s.Start.Day));
        }

        [Fact]
        public void SupportSendsTheTypedIssueAndNothingWhenEmpty()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                phone.Do("menu");
                phone.Do("tap Support");
                // The Service is shared with other tests that may have sent e-mail already, so
                // counts are measured from this baseline.
                var sent = service.Records("email").Count;
                // A "type" with no text empties the editor. Tapping the button with an empty
                // editor sends nothing and shows no thanks.
                Assert.Contains("SupportEditor: (", phone.Do("type SupportEditor"));
                Assert.DoesNotContain("Thank you", phone.Do("tap SupportButton"));
                phone.Do("type SupportEditor The weekly report is empty");
                Assert.Contains("Thank you. Your issue has been sent to support.", phone.Do("tap SupportButton"));
                // The e-mail reaches the stub asynchronously, so the count is polled.
                RunningApp.Eventually(() => service.Records("email").Count == sent + 1, "one e-mail is sent");
                var email = service.Records("email").Last();
                Assert.Contains("\"Subject\":\"Support From ELBENOR\"", email);
                // The body is JSON, so the newlines between fields appear as \n escapes.
                Assert.Contains("\"TextBody\":\"User: anna\\nEmail: anna@elbenor.example\\nApp: ELBENOR\\nIssue: The weekly report is empty\"", email);
                phone.Do(@"type SupportEditor The file C:\temp\weekly.pdf is empty");
                phone.Do("tap SupportButton");
                RunningApp.Eventually(() => service.Records("email").Count == sent + 2, "a second e-mail is sent");
                // In the verbatim string, C:\\temp is the JSON escape of C:\temp. The doubled
                // quote is the closing quote of TextBody, which shows the issue is the body's last
                // field.
                Assert.Contains(@"Issue: The file C:\\temp\\weekly.pdf is empty""", service.Records("email").Last());
            }
        }

        [Fact]
        public void AdminListsUsersByLastNameAndShowsTheirDetail()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                phone.Do("menu");
                // Users are sorted by last name, so Adams comes before Berg even though Carla's
                // first name sorts after Anna's.
                Assert.Contains("userListView:\n  - Adams | Carla\n  - Berg | Anna", phone.Do("tap Admin"));
                var detail = phone.Do("tap Adams");
                Assert.Contains("Username: carla", detail);
                Assert.Contains("Locked: True", detail);
                Assert.Contains("Last Access: 10/05/2026", detail);
                Assert.Contains("groupListView:\n  - North\n", detail);
                Assert.StartsWith("open: mailto:carla@elbenor.example\n", phone.Do("tap Email User"));
                // For Adams, Call User opens nothing and the detail page stays on screen. For
                // Berg, the same tap opens a tel: link.
                Assert.StartsWith("== User Information", phone.Do("tap Call User"));
                phone.Do("back");
                phone.Do("tap Berg");
                Assert.StartsWith("open: tel:555-0100\n", phone.Do("tap Call User"));
            }
        }

        [Fact]
        public void LogoOpensTheWebsite()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
                Assert.StartsWith("open: " + Constants.baseUrl + "\n", phone.Do("tap Logo"));
        }
    }
}
