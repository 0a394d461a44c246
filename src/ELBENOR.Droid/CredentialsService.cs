/*
 * Keeps one user name and password as a two-line text file in an app-named folder under local
 * application data, and registers as the Xamarin.Forms dependency for ICredentialsService.
 * SaveCredentials creates the folder and overwrites the file, and DeleteCredentials removes it.
 * Both properties read the file again on every access and give null while it does not exist.
 */
using System;
using System.IO;
using ELBENOR.Droid;
using StoreCredentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(CredentialsService))]

namespace ELBENOR.Droid
{
    // Keeps the signed-in user's name and password in the app's own storage on the phone.
    public class CredentialsService : ICredentialsService
    {
        private static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Constants.AppName, "credentials");

        public string UserName => DoCredentialsExist() ? File.ReadAllLines(FilePath)[0] : null;

        public string Password => DoCredentialsExist() ? File.ReadAllLines(FilePath)[1] : null;

        public void SaveCredentials(string userName, string password)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // Only the owner may read or write the file.
            var options = new FileStreamOptions { Mode = FileMode.Create, Access = FileAccess.Write, UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite };
            using (var writer = new StreamWriter(FilePath, options))
            {
                writer.WriteLine(userName);
                writer.WriteLine(password);
            }
        }

        public void DeleteCredentials()
        {
            File.Delete(FilePath);
        }

        public bool DoCredentialsExist()
        {
            return File.Exists(FilePath);
        }
    }
}
