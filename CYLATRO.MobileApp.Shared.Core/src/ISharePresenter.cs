/*
 * Shares text, text as a named file or a file path, opens a URL, and opens a file from bytes.
 */
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface ISharePresenter
    {
        Task ShareTextAsync(string text);

        Task ShareTextAsFileAsync(string text, string filename);

        Task ShareFileAsync(string path);

        void OpenUrl(string uriString);

        Task OpenFileAsync(byte[] byteArray, string fileName, string extension);
    }
}
