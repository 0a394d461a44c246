/*
 * Lists the reports of one category in a data grid and saves a chosen report through a platform
 * save service. The constructor binds the grid to the repository collection, starts a background
 * load and hides the busy indicator when it ends. Selecting a row shows the indicator, fetches the
 * document, copies it to memory and saves it. Search text goes into the repository's FilterText,
 * and the repository calls OnFilterChanged to reapply its filter to the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Syncfusion.SfDataGrid.XForms;
using Xamarin.Forms;
using static ELBENOR.ElbeNorFiles;
using ELBENOR.Models;
using ELBENOR.Helpers;

namespace ELBENOR
{
    public partial class ReportListingPage : ContentPage
    {
        public ReportInfoRepository viewModel = new ReportInfoRepository();
        public BusyIndicatorViewModel busyIndRpts = new BusyIndicatorViewModel();

        public ReportListingPage(int categoryId)
        {
            InitializeComponent();
            reportLoader.BindingContext = busyIndRpts;

            viewModel.FilterTextChanged = OnFilterChanged;
            dataGrid.ItemsSource = viewModel.ReportInfoCollection;
            dataGrid.SelectionChanged += DataGrid_SelectionChanged;

            // Loading runs off the UI thread so the constructor returns at once.
            Task.Run(async () =>
            {
                await viewModel.GetReports(categoryId);
                busyIndRpts.IsVis = false;
            });

            Title = Helpers.TitleHelper.setTitle(Title);
        }


 #region IMenuNavigation
        /// <summary>
        /// Open the site on logo click.
        /// </summary>
        public void Logo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Constants.baseUrl));
        }
 #endregion


 #region Create Selected Item
        private async void DataGrid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            busyIndRpts.IsVis = true;

            // Only the first added item is used.
            var selectedReport = (ReportInfo)e.AddedItems[0];
            int reportId = selectedReport.ReportID;
            string path = selectedReport.ReportPath;

            string fileName = Path.GetFileName(path);
			String ext = Path.GetExtension(fileName);
            // When the name without its extension is over 36 characters, only the rightmost Length
            // minus 36 characters are kept, e.g. a 46-character name keeps its last 10.
            if ((fileName.Length - ext.Length) > 36)
            {
                int lengthOfName = fileName.Length - 36;
                fileName = ExtensionMethods.Right(fileName, lengthOfName);
            }

            var mimeType = MimeTypes.GetMimeType(fileName);

            try
            {
                await Task.Run(async () => {
					var reportDoc = await ReportHelper.GetReportDocumentAndAudit(selectedReport.ReportPath, reportId);
					// Rewinding makes CopyTo read the whole document.
					reportDoc.Position = 0;
					using (MemoryStream ms = new MemoryStream())
					{
						reportDoc.CopyTo(ms);
						// Rewound so the save service reads the copy from its start.
						ms.Position = 0;
						await DependencyService.Get<ISaveAndLoad>().SaveFileAsync(fileName, mimeType, ms);
						busyIndRpts.IsVis = false;
					}
                });
            }
            catch (Exception)
            {
                // Hides the indicator on failure, as the success path does inside the task.
                busyIndRpts.IsVis = false;
            }
        }
 #endregion

        /// <summary>
        /// Changed the items in filter.
        /// </summary>
		private void SearchBar_SearchReports(object sender, TextChangedEventArgs e)
		{
			if (e.NewTextValue == null)
			{
				viewModel.FilterText = "";
			}
			else
			{
				viewModel.FilterText = e.NewTextValue;
			}
		}

        /// <summary>
        /// Code to execute on filter event.
        /// </summary>
        private void OnFilterChanged()
        {
            // With no view yet, the filter is not applied.
            if (dataGrid.View != null)
            {
                dataGrid.View.Filter = viewModel.FilterRecords;
                dataGrid.View.RefreshFilter();
            }
        }

	}




}
