/*
 * Synchronous sharing contract matching ISharePresenter, plus opening the privacy notice and
 * receiving shared content as a file name and text.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IShareService
    {
        void ShareText(string text);

        void ShareTextAsFile(string text, string filename);

        void ShareFile(string path);

        void OpenUrl(string uriString);

        void OpenPrivacyNoticeUrl();

        void OpenFile(byte[] byteArray, string fileName, string extension);

        void ReceiveSharedContent(string fileName, string fileContent);
    }
}
