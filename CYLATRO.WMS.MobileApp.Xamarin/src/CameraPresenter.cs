/*
 * Captures or picks photos through the Media plugin and returns them as FileImage objects holding
 * the file path and the photo bytes. Both paths use one shared photo size and compression quality.
 * Both return null when the device lacks support, and both pass the resulting MediaFile through
 * CreateFileImageAsync. Taking a picture first asks for Android storage-write permission when the
 * photo should also go to the album. A refusal only turns album saving off. InitializeAsync
 * initialises the plugin's shared CrossMedia instance.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Image;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using Permissions = Xamarin.Essentials.Permissions;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    /// <inheritdoc />
    public class CameraPresenter : ICameraPresenter
    {
        #region Constants

        /// <summary>
        /// Shared by TakePictureAsync and PickPhotoAsync so captured and picked photos get the same
        /// size and quality settings.
        /// </summary>
        private static readonly PhotoSize PhotoSize = PhotoSize.Large;
        private static readonly int CompressionQuality = 92;

        #endregion

        #region Methods

        private async Task<FileImage> CreateFileImageAsync(MediaFile file)
        {
            // A null MediaFile, for example when nothing was captured or chosen, yields null
            // rather than an empty image.
            if (file == null)
            {
                return null;
            }

            var result = new FileImage { Path = file.Path };
            using (var ms = new MemoryStream())
            {
                // The whole photo is buffered in memory so that Bild holds the complete byte
                // array.
                await file.GetStream().CopyToAsync(ms);
                result.Bild = ms.ToArray();
            }

            return result;
        }

        #endregion

        #region PlatformSpecific Methods

        /// <summary>
        /// Checks first so an already granted permission causes no prompt. Otherwise it prompts and
        /// reports whether the result is Granted.
        /// </summary>
        private async Task<bool> RequestPermissionAsync<TPermission>()
            where TPermission : Permissions.BasePermission, new()
        {
            if (await Permissions.CheckStatusAsync<TPermission>() == PermissionStatus.Granted)
            {
                return true;
            }

            return await Permissions.RequestAsync<TPermission>() == PermissionStatus.Granted;
        }

        #endregion

        #region IPresenter implementation

        /// <inheritdoc />
        public async Task InitializeAsync() => await CrossMedia.Current.Initialize();

        /// <inheritdoc />
        public async Task<FileImage> TakePictureAsync(string dirName, string fileName, bool saveToAlbum)
        {
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                return null;
            }

            // Write permission is only requested for album saves on Android 6.0 up to but not
            // including 13.0. For example, Android 12 with saveToAlbum true requests it, while
            // Android 13 does not.
            var requestWritePermission = saveToAlbum
                                         && DeviceInfo.Platform == DevicePlatform.Android
                                         && DeviceInfo.Version >= new Version(6, 0)
                                         && DeviceInfo.Version < new Version(13, 0);

            // False only when the request was needed and denied. The photo is then still taken,
            // just not saved to the album.
            var permissionGranted = !(requestWritePermission && !await RequestPermissionAsync<Permissions.StorageWrite>());
            if (!permissionGranted)
            {
                saveToAlbum = false;
            }

            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                AllowCropping = true,
                PhotoSize = PhotoSize,
                CompressionQuality = CompressionQuality,
                SaveToAlbum = saveToAlbum,
                Directory = dirName,
                Name = fileName,
            });

            return await CreateFileImageAsync(file);
        }

        /// <inheritdoc />
        public async Task<FileImage> PickPhotoAsync()
        {
            // Returns null without prompting when picking is unsupported, the same check
            // IsPickPhotoSupported reports.
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                return null;
            }

            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize,
                CompressionQuality = CompressionQuality,
            });

            return await CreateFileImageAsync(file);
        }

        /// <inheritdoc />
        public bool IsTakePhotoSupported() => CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported;

        /// <inheritdoc />
        public bool IsPickPhotoSupported() => CrossMedia.Current.IsPickPhotoSupported;

        #endregion
    }
}
