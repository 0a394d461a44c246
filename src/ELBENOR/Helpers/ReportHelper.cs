/*
 * Fetches report listings and report files from the server, and maps file extensions to local icon
 * images. Each network method posts form-encoded fields that start with the user name and password
 * from App.user, so App.user must be set before any call. GetReportsForCategory deserializes a
 * JSON list of ReportInfo, while GetReport and GetReportAndAudit return the response body as a
 * stream; the audit variant also sends device platform, model, OS version and group.
 * GetRemoteImage builds on GetReport, and every network method returns null when the status is not
 * a success.
 */
using ELBENOR.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Plugin.DeviceInfo;
using Xamarin.Forms;

namespace ELBENOR.Helpers
{
    public class ReportHelper
    {
        //Work out which icon to display for each type of extension
        public static ImageSource GetReportTypeIcon(string reportPath)
        {
            var imageName = String.Empty;
            // The extension is lower-cased, so "Q1.PDF" gives ".pdf" and "pdf.png"; a path with no
            // extension yields an empty string and falls to the default.
            switch (Path.GetExtension(reportPath).ToLower())
            {
	            case ".xls":
                case ".xlsx":
                case ".csv":
                    imageName = "excel.png";
                    break;
                case ".doc":
                case ".docx":
                    imageName = "doc.png";
                    break;
                case ".pdf":
                    imageName = "pdf.png";
                    break;
                case ".txt":
                    imageName = "txt.png";
                    break;
                case ".ppt":
                case ".pptx":
                    imageName = "ppt.png";
                    break;
                case ".jpg":
                case ".jpeg":
                case ".gif":
                case ".png":
                    imageName = "image.png";
                    break;
                case ".mp4":
                case ".ogg":
                case ".webm":
                case ".avi":
                    imageName = "video.png";
                    break;
                default:
                    imageName = "txt.png";
                    break;
            }

            // The image name is a bare file name that the platform resolves against its bundled
            // resources, not a full path.
            return ImageSource.FromFile(imageName);

        }

        public static async Task<ImageSource> GetRemoteImage(string reportPath)
        {
            byte[] buffer;
            // A null stream means the server answered with a non-success status, so no image is
            // built.
            var stream = await GetReport(reportPath);
            if (stream == null) return null;
            // Rewinding to 0 makes the copy start from the first byte.
            stream.Position = 0;
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                buffer = ms.ToArray();
            }
            // The factory opens a new MemoryStream over the same byte array on each call, so the
            // image can be loaded more than once without the network stream.
            return ImageSource.FromStream(() => new MemoryStream(buffer));
        }

        /// <summary>
        /// Passes straight through to GetReport and sends no audit fields.
        /// </summary>
        public static Task<Stream> GetReportDocument(string reportPath)
        {
            return GetReport(reportPath);
        }



        //Get the available reports for this user
        public static async Task<List<ReportInfo>> GetReportsForCategory(string groupName,int catId)
        {
            using (var client = new HttpClient())
            {
                var apiEndpoint = Constants.ReportListingUri;
                // catId is sent in its ToString form, so 7 is posted as "7".
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                     new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("groupname", groupName),
                    new KeyValuePair<string, string>("catid", catId.ToString())
                });

                // ConfigureAwait(false) means the rest of the method need not resume on the
                // calling context.
                var response = await client.PostAsync(apiEndpoint, values).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // The body must be a JSON array of ReportInfo objects; a literal "null" body
                    // deserializes to null.
                    var reports = JsonConvert.DeserializeObject<List<ReportInfo>>(content);
                    return reports;
                }
            }
            // Null, not an empty list, signals a failed request, so callers must check for it.
            return null;
        }

       
        /// <summary>
        /// Posts the credentials and the report path, and returns the response body as a stream.
        /// </summary>
        public static async Task<Stream> GetReport(string reportPath)
        {
            using (var client = new HttpClient())
            {
                var apiEndpoint = Constants.GetReport;

                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("reportpath", reportPath)
                });

                var response = await client.PostAsync(apiEndpoint, values);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStreamAsync();
                }
            }
            return null;
        }

        public static async Task<Stream> GetReportAndAudit(string reportPath,int reportId)
        {
            using (var client = new HttpClient())
            {
                var apiEndpoint = Constants.GetReport;
                var version = CrossDeviceInfo.Current.Version;
                var model = CrossDeviceInfo.Current.Model;
                var devicePlatform = Device.OS;
                // Any platform other than Android is reported as "iOS".
                var platString = "iOS";

                if(devicePlatform == TargetPlatform.Android)
                {
                    platString = "Android";
                }

                var divName = string.Empty;
                // Any exception while reading App.GroupName leaves the group field empty instead
                // of stopping the download.
                try
                {
                  divName = App.GroupName;
                }
                catch
                {
                    divName = string.Empty;
                }

                // The two ids are sent together: reportid is posted as text, so 12 becomes "12".
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", App.user.UserName),
                    new KeyValuePair<string, string>("password", App.user.Password),
                    new KeyValuePair<string, string>("reportpath", reportPath),
                    new KeyValuePair<string, string>("reportid",reportId.ToString()),
                    new KeyValuePair<string, string>("platform", platString),
                    new KeyValuePair<string, string>("model", model),
                    new KeyValuePair<string, string>("version", version),
                    new KeyValuePair<string, string>("group",divName)
                });

                var response = await client.PostAsync(apiEndpoint, values);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStreamAsync();
                }
            }
            return null;
        }

        /// <summary>
        /// Passes straight through to GetReportAndAudit, so the download is sent with the device
        /// and group fields.
        /// </summary>
        public static Task<Stream> GetReportDocumentAndAudit(string reportPath,int reportId)
        {
            return GetReportAndAudit(reportPath,reportId);
        }

       
    }
}
