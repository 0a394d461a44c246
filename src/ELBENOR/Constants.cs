/*
 * Holds the app name and the service addresses, each built once from one of two roots: baseUrl for
 * the account register and forgot-password pages, and serviceUrl for every other endpoint.
 */
using System;
using Xamarin.Forms;

namespace ELBENOR
{
    public static class Constants
    {
        public static string baseUrl = "https://portal.example";
        /// <summary>
        /// The ELBENOR_SERVICE_URL environment variable replaces the default root when it is set.
        /// </summary>
        public static string serviceUrl = Environment.GetEnvironmentVariable("ELBENOR_SERVICE_URL") ?? "https://api.example";

        /// <summary>
        /// Static initializers run in declaration order, so the roots must stay above the addresses
        /// built from them; otherwise string.Format receives null and yields a bare path such as
        /// /Account/MobileRegister/.
        /// </summary>
        public static string RegisterUri = string.Format("{0}/Account/MobileRegister/", baseUrl);
        public static string ForgotPwdUri = string.Format("{0}/Account/MobileForgotPassword/", baseUrl);

        /// <summary>
        /// Each address is fixed at type initialization: with a root of S, AuthUri becomes S/m/au/,
        /// and later changes to serviceUrl do not update it.
        /// </summary>
        public static string AuthUri = string.Format("{0}/m/au/", serviceUrl);
        public static string SectionUri = string.Format("{0}/m/sec/", serviceUrl);
        public static string CategoryUri = string.Format("{0}/m/cat", serviceUrl);
        public static string AboutUri = string.Format("{0}/m/about", serviceUrl);
        public static string ContactUri = string.Format("{0}/m/contact", serviceUrl);
        public static string FAQUri = string.Format("{0}/m/faq", serviceUrl);
        public static string HotflashUri = string.Format("{0}/m/alrt", serviceUrl);
        public static string ReportListingUri = string.Format("{0}/m/rlist", serviceUrl);
        public static string GetReport = string.Format("{0}/m/rreport/t", serviceUrl);
        public static string GetSchedule = string.Format("{0}/m/sch", serviceUrl);
        public static string EmailUri = string.Format("{0}/m/email", serviceUrl);


        // My reports
        public static string GetMyReportSections = string.Format("{0}/my/sec", serviceUrl);
        public static string GetMyReportCategories = string.Format("{0}/my/cat", serviceUrl);


        public static string GetUsers = string.Format("{0}/m/usr", serviceUrl);
        public static string GetUserDetails = string.Format("{0}/m/usr/det", serviceUrl);

        public static string UnRegisterPush = string.Format("{0}/m/usr/del/not", serviceUrl);
        public static string RegisterPush = string.Format("{0}/m/usr/add/not", serviceUrl);

        public static string AppName = "ELBENOR";

    }
}
