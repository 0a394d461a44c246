/*
 * Shows the file name of a report described by a parameter string and, when the button is pressed,
 * downloads that report and passes it to the platform save service. The constructor and the click
 * handler parse the same stored string the same way. They strip the prefixes, split on commas, and
 * treat the first part as the numeric id and the second as the path.
 */
using ELBENOR.Helpers;
using static ELBENOR.ElbeNorFiles;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELBENOR.Views
{
    #region ReportViewPage  Class
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportViewPage : ContentPage
    {
        private string Params { get; set; }

        #region ReportViewPage Constructor
        public ReportViewPage(string parameters)
        {
            InitializeComponent();
            this.Params = parameters;

            ReportButton.Clicked += ReportButton_Clicked;

            Title = TitleHelper.setTitle(Title);

            // Example: "REPORT:id:7,report:/docs/a.pdf" becomes "id:7,/docs/a.pdf", so reports[1]
            // is "/docs/a.pdf" and the label shows "a.pdf".
            string reportParams = parameters.Replace("REPORT:", string.Empty).Replace("report:", string.Empty);
            string[] reports = reportParams.Split(',');
            string reportPath = Path.GetFileName(reports[1].Replace("report:", string.Empty));


            try
            {

                // A name longer than 36 characters is cut with Right to its length minus 36. For a
                // 40-character name, Right(4) is applied. An exception here is caught so the label
                // is still set.
                if (reportPath.Length > 36)
                {
                    reportPath = reportPath.Right(reportPath.Length - 36);
                }
            }
            catch(Exception e)
            {

            }

            reportLabel.Text = $"View Report: {reportPath}";
        }
        #endregion


        private async void ReportButton_Clicked(object sender, EventArgs e)
        {
            string reportParams = Params.Replace("REPORT:", string.Empty).Replace("report:", string.Empty);
            string[] reports = reportParams.Split(',');
            int reportId = Int32.Parse(reports[0].Replace("id:", string.Empty));
            string reportPath = reports[1].Replace("report:", string.Empty);

            string reportName = Path.GetFileName(reportPath);
            string mimeType = MimeTypes.GetMimeType(reportName);

            try
            {
                // The fetch and copy run on a background thread. The source stream is rewound and
                // copied into a memory stream, which is rewound again so the save service reads it
                // from the start.
                await Task.Run(async () =>
                {
                    Stream s = await ReportHelper.GetReportDocumentAndAudit(reportPath, reportId);

                    s.Position = 0;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        ms.Position = 0;

                        await DependencyService.Get<ISaveAndLoad>().SaveFileAsync(reportName, mimeType, ms);
                    }
                });


            }
            catch (Exception)
            {
            }



        }

        public void Logo_Clicked(object sender, EventArgs e)
        {
           
            Device.OpenUri(new Uri(Constants.baseUrl));
        }

        public void OnHomeClicked(object sender, EventArgs e)
        {
            // This cast requires the app's main page to be a MainNotPage. Its detail is replaced
            // with a new navigation stack rooted at SectionsPage.
            var mainPage = (MainNotPage)Application.Current.MainPage;
            mainPage.Detail = new NavigationPage(new SectionsPage());


        }

    }
    #endregion
}
