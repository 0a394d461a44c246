using System.IO;
using System.Threading.Tasks;

namespace ELBENOR
{
    /// <summary>
    /// Interfaces for platform-specific services.
    /// These should be implemented inside each platform project
    /// and should be registered as a dependency in the PCL.
    /// See http://developer.xamarin.com/guides/cross-platform/xamarin-forms/dependency-service/ for more information.
    /// </summary>
    public class ElbeNorFiles
    {
        public ElbeNorFiles() { }

        public interface ISaveAndLoad
        {
            /// <summary>
            /// Each platform implements this. The caller passes the file name, MIME content type
            /// and the stream holding the data.
            /// </summary>
            Task SaveFileAsync(string filename, string contentType, MemoryStream stream);

        }
    }
}
