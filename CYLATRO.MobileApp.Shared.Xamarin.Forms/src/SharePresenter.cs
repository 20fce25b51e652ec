/*
 * Wraps the Xamarin.Essentials Share and Launcher APIs. Text is either shared directly or written
 * to the cache directory and shared as a file. Bytes are written to the cache directory and opened
 * with the platform's handler for the file type. Links are opened without waiting for the result.
 */
using System.IO;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;
using Xamarin.Essentials;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Shares and opens text, files and links through the platform's share sheet and launcher.
    /// Texts and bytes are written to the cache directory first.
    /// </summary>
    public class SharePresenter : ISharePresenter
    {
        public Task ShareTextAsync(string text)
        {
            return Share.RequestAsync(new ShareTextRequest { Text = text });
        }

        public Task ShareTextAsFileAsync(string text, string filename)
        {
            // A file of the same name in the cache directory is overwritten, and nothing here
            // deletes the file after sharing.
            var path = Path.Combine(FileSystem.CacheDirectory, filename);
            File.WriteAllText(path, text);

            return ShareFileAsync(path);
        }

        public Task ShareFileAsync(string path)
        {
            return Share.RequestAsync(new ShareFileRequest { File = new ShareFile(path) });
        }

        public void OpenUrl(string uriString)
        {
            // Not awaited, so the method returns before the link has opened.
            Launcher.OpenAsync(uriString).FireAndForget();
        }

        public Task OpenFileAsync(byte[] byteArray, string fileName, string extension)
        {
            // Example: fileName "report.txt" with extension "pdf" gives "report.pdf" in the cache
            // directory; "pdf" and ".pdf" give the same result.
            var path = Path.Combine(FileSystem.CacheDirectory, Path.ChangeExtension(fileName, extension));
            File.WriteAllBytes(path, byteArray);

            return Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(path) });
        }
    }
}
