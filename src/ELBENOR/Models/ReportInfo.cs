/*
 * Holds report rows and a repository that loads and filters them. GetReports appends one
 * category's reports for App.GroupName to a single shared collection. FilterRecords is a predicate
 * for a list filter, and setting FilterText calls FilterTextChanged so a listener can refresh it.
 */
using System;
using System.Threading.Tasks;
using ELBENOR.Helpers;
using Xamarin.Forms;

namespace ELBENOR.Models
{
    public class ReportInfo
    {
        public int ReportID { get; set; }
        public string ReportName { get; set; }
        public string ReportPath { get; set; }
        public string Comment { get; set; }
        public string UpdatedToday { get; set; }
        public ImageSource ReportImage
        {
            // Computed by ReportHelper from ReportPath on each read, not stored.
            get { return ReportHelper.GetReportTypeIcon(ReportPath); }
        }
    }

    public class ReportInfoRepository
    {
        private string filterText = string.Empty;

        public RangeObservableCollection<ReportInfo> ReportInfoCollection { get; } = new RangeObservableCollection<ReportInfo>();

        public Action FilterTextChanged { get; set; }

        public string FilterText
        {
            get { return filterText; }
            set
            {
                filterText = value;
                FilterTextChanged?.Invoke();
            }
        }

        // Keeps the reports whose name or comment holds the search text.
        public bool FilterRecords(object o)
        {
            var report = o as ReportInfo;
            // Anything that is not a ReportInfo is rejected, and a null or empty search keeps
            // every report. For example, the search "bud" keeps a report named "Budgets", because
            // case is ignored.
            if (report == null) return false;
            if (string.IsNullOrEmpty(FilterText)) return true;
            return (report.ReportName ?? string.Empty).IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) >= 0
                || (report.Comment ?? string.Empty).IndexOf(FilterText, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public async Task GetReports(int categoryId)
        {
            var reports = await ReportHelper.GetReportsForCategory(App.GroupName, categoryId);
            if (reports != null)
            {
                // AddRange appends without clearing, so loading a second category adds to the rows
                // already there; a null reply leaves them unchanged.
                ReportInfoCollection.AddRange(reports);
            }
        }
    }
}
