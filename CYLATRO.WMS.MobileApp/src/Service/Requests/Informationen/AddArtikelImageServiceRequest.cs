/*
 * Uploads one FileImage to the article named by ArtikelId and returns the Image the image service
 * hands back. ArtikelId and Image must be assigned before the base request calls FetchObjectAsync.
 * The target size is the screen's size in physical pixels, worked out the same way as for the
 * image list.
 */
using System;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Image;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public partial class AddArtikelImageServiceRequest: ServiceObjectRequest<Image>,
                                                IAddArtikelImageServiceRequest
    {
        private readonly IApplicationInfo _applicationInfo;

        public int ArtikelId { get; set; }

        public FileImage Image { get; set; }

        #region Constructors

        public AddArtikelImageServiceRequest(IServiceProvider serviceProvider,
                                       IApplicationInfo applicationInfo) : base(serviceProvider)
        {
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
        }

        #endregion

        #region Methods

        protected override async Task<Image> FetchObjectAsync()
        {
            // A 400 × 700 window at density 3 gives width 1200 and height 2100; any fractional
            // part is dropped by the int cast.
            var height = (int)( _applicationInfo.WindowSize.Height * _applicationInfo.ScreenDensity);
            var width = (int)( _applicationInfo.WindowSize.Width * _applicationInfo.ScreenDensity);
         
            // Cancelling through CancellationTokenSource stops the upload, and RequestId from the
            // base request is passed along with the image and sizes.
            var image =  await GetService<IImageService>()
                                   .AddImageToArtikelAsync(
                                       CancellationTokenSource.Token,
                                       ArtikelId,
                                       Image,
                                       width,
                                       height,
                                       RequestId
                                       );

            return image;
        }

        #endregion
    }
}
