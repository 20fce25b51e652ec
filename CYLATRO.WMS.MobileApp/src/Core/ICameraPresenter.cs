/*
 * Camera abstraction that reports capture and picker support, takes a picture into a given
 * directory and file name (optionally saved to the album), or picks a photo.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface ICameraPresenter
    {
        Task InitializeAsync();
        Task<FileImage> TakePictureAsync(string dirName, string fileName, bool saveToAlbum);
        Task<FileImage> PickPhotoAsync();
        bool IsTakePhotoSupported();
        bool IsPickPhotoSupported();
    }
}
