using System;
using System.IO;
using System.Threading.Tasks;
using ELBENOR.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(SaveAndLoad))]

namespace ELBENOR.Droid
{
    // Saves a downloaded report in the phone's downloads folder.
    public class SaveAndLoad : ElbeNorFiles.ISaveAndLoad
    {
        public async Task SaveFileAsync(string filename, string contentType, MemoryStream stream)
        {
            // The caller may dispose the stream once this returns, so it is read first.
            var bytes = stream.ToArray();
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            Directory.CreateDirectory(folder);
            // The name is used as given, and a file of the same name in the folder is overwritten.
            var path = Path.Combine(folder, filename);
            await File.WriteAllBytesAsync(path, bytes);
            // The content type is only printed; it does not change what is written.
            Console.WriteLine("saved: " + path + " (" + contentType + ")");
        }
    }
}
