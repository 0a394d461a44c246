/*
 * Browses sections, categories and reports as anna or ben, and checks search, downloads, audits
 * and report notifications against the shared stub service. Downloads are checked by polling until
 * the file saved under the phone's Home/Downloads matches the stub's served file byte for byte.
 * Audits are checked by polling the stub's "audit" records. One test starts its own stub and kills
 * it to see how the app behaves without a service.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ELBENOR.Tests
{
    [Collection("app")]
    public class ReportTests
    {
        readonly Service service;
        public ReportTests(Service service) { this.service = service; }

        /// <summary>
        /// From the North home screen, goes through Sales to its Weekly category list of reports.
        /// </summary>
        static RunningApp WeeklyReports(Service service)
        {
            var phone = RunningApp.SignedIn(service, "anna", "north-star", "North");
            phone.Do("tap Sales");
            phone.Do("tap Weekly");
            return phone;
        }

        [Fact]
        public void BrowseSectionToCategoriesToReports()
        {
            using (var phone = RunningApp.SignedIn(service, "anna", "north-star", "North"))
            {
                var categories = phone.Do("tap Sales");
                Assert.Contains("== Categories - North ==", categories);
                Assert.Contains("  - Monthly | Month end\n  - Weekly | Weekly sales | Updated Today\n", categories + "\n");
                var reports = phone.Do("tap Weekly");
                Assert.Contains("== Reports - North ==", reports);
                Assert.Contains("  - image pdf.png | Weekly Summary | All regions | Updated Today\n  - image excel.png | Weekly Detail | By store\n", reports + "\n");
                phone.Do("back");
                Assert.Contains("  - image txt.png | Monthly Notes | Remarks\n", phone.Do("tap Monthly") + "\n");
            }
        }

        [Fact]
        public void SearchKeepsTheReportsWhoseNameOrCommentHoldsTheText()
        {
            using (var phone = WeeklyReports(service))
            {
                // "DETAIL" matches "Weekly Detail", so the name search ignores case.
                var byName = phone.Do("type \"Search Reports\" DETAIL");
                Assert.Contains("Weekly Detail", byName);
                Assert.DoesNotContain("Weekly Summary", byName);
                // "regions" appears only in Weekly Summary's comment "All regions".
                var byComment = phone.Do("type \"Search Reports\" regions");
                Assert.Contains("Weekly Summary", byComment);
                Assert.DoesNotContain("Weekly Detail", byComment);
                // With no match, the grid header is the last thing before the prompt.
                Assert.EndsWith("dataGrid:\n> ", phone.Do("type \"Search Reports\" nothing like it"));
                // Typing with no text clears the search and brings back every report.
                var cleared = phone.Do("type \"Search Reports\"");
                Assert.Contains("Weekly Summary", cleared);
                Assert.Contains("Weekly Detail", cleared);
            }
        }

        [Fact]
        public void TappingAReportAuditsTheDownloadAndSavesTheServedFile()
        {
            using (var phone = WeeklyReports(service))
            {
                phone.Do("tap Weekly Summary");
                // The served file's name has a prefix before "WeeklySummary.pdf" that the saved
                // name drops.
                var saved = Path.Combine(phone.Home, "Downloads", "WeeklySummary.pdf");
                var served = Build.Stubs("ElbeNorApi/reports/0f8fad5b-d9cb-469f-a165-70867728950eWeeklySummary.pdf");
                RunningApp.Eventually(() => File.Exists(saved) && File.ReadAllBytes(saved).SequenceEqual(File.ReadAllBytes(served)), "the report is saved");
                // Only the presence of the model and version fields is checked, not their values.
                RunningApp.Eventually(() => service.Records("audit").Any(a => a.Contains("\"reportid\":\"101\"") && a.Contains("\"platform\":\"Android\"")
                    && a.Contains("\"group\":\"North\"") && a.Contains("\"model\":") && a.Contains("\"version\":")), "the download is audited");
            }
        }

        [Fact]
        public void DownloadAndContactStopLoadingWhenTheServiceIsGone()
        {
            // Creating this Service also repoints ELBENOR_SERVICE_URL at it, so the finally block
            // restores the shared stub's URL for later tests.
            var gone = new Service();
            try
            {
                using (var phone = WeeklyReports(gone))
                {
                    // The stub is killed while the phone sits on the weekly reports. Neither the
                    // download tap nor Contact may leave its loader on screen.
                    gone.Dispose();
                    Assert.DoesNotContain("reportLoader", phone.Do("tap Weekly Summary"));
                    phone.Do("menu");
                    Assert.DoesNotContain("contactLoader", phone.Do("tap Contact"));
                }
            }
            finally
            {
                // A second Dispose covers a failure that happens before the stub was killed inside
                // the using block.
                gone.Dispose();
                System.Environment.SetEnvironmentVariable("ELBENOR_SERVICE_URL", service.Url);
            }
        }

        [Fact]
        public void MyReportsListsOnlySubscribedSectionsAndCategories()
        {
            using (var phone = RunningApp.SignedIn(service, "ben", "south-wind", "South"))
            {
                phone.Do("menu");
                // ben is subscribed only to Finance, and inside it only to Budgets, so People and
                // Invoices stay hidden.
                var sections = phone.Do("tap My Reports");
                Assert.Contains("== My Reports - South ==", sections);
                Assert.Contains("  - Finance | Budgets and invoices", sections);
                Assert.DoesNotContain("People", sections);
                var categories = phone.Do("tap Finance");
                Assert.Contains("  - Budgets | Yearly budgets", categories);
                Assert.DoesNotContain("Invoices", categories);
                Assert.Contains("  - image excel.png | Budget 2027 | Draft", phone.Do("tap Budgets"));
            }
        }

        [Fact]
        public void ReportNotificationOpensTheReportToDownloadOrGoHome()
        {
            var path = "/Reports/b1946ac9-2492-4d2a-9f2e-6f6c0e0a5e4bBudget2027.csv";
            // The notification carries the report id, the server path and the group, separated by
            // commas.
            using (var phone = RunningApp.Reopened(service, "report:id:105,report:" + path + ",group:South"))
            {
                Assert.StartsWith("== View Report - South ==", phone.Screen);
                // The page names the file without the path and its prefix.
                Assert.Contains("View Report: Budget2027.csv", phone.Screen);
                phone.Do("tap View Report");
                var saved = Path.Combine(phone.Home, "Downloads", Path.GetFileName(path));
                // "/Reports" is 8 characters long, so Substring(8) leaves
                // "/b1946...Budget2027.csv" for the stub's reports folder.
                RunningApp.Eventually(() => File.Exists(saved) && File.ReadAllBytes(saved).SequenceEqual(File.ReadAllBytes(Build.Stubs("ElbeNorApi/reports" + path.Substring(8)))), "the report is saved");
                RunningApp.Eventually(() => service.Records("audit").Any(a => a.Contains("\"reportid\":\"105\"") && a.Contains("\"group\":\"South\"")), "the download is audited");
                // Go Home leaves the report for South's home page with its full section list.
                Assert.Contains("sectionListView:\n  - Finance | Budgets and invoices\n  - People | Staff lists\n", phone.Do("tap Go Home"));
            }
        }
    }
}
