/*
 * Builds REST paths for article image requests and passes them to the generic helpers of
 * RestClientService, which map between the MobileImageDto or MobileFileImageDto transfer types and
 * the Image models. Each method appends maxWidth and maxHeight only when at least one of them is
 * positive, and then appends both; with 0 and 0 the size parameters are left off entirely.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Image;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Image;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class ImageService : RestClientService, IImageService
    {
        public ImageService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider)
          : base(serviceProvider)
        { }

        #region Images

        public async Task<List<Image>> GetAllImagesByArtikelAsync(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight)
        {
            var path = $"images/artikel/{artikelId}";

            // For example, artikelId 7 with limits 200 and 0 gives
            // "images/artikel/7?maxWidth=200&maxHeight=0", while limits 0 and 0 give just
            // "images/artikel/7".
            if (maxWidth > 0 || maxHeight > 0)
            {
                //limited image size
                path += $"?maxWidth={maxWidth}&maxHeight={maxHeight}";
            }

            return await GetListAsync<Image, MobileImageDto>(cancellationToken, path);
        }

        public async Task<Image> GetVorschauImageByArtikelAsync(CancellationToken cancellationToken, int artikelId, ImageSize size, int maxWidth, int maxHeight)
        {
            // The size enum is sent as its integer value, and because the query string already
            // exists, the limits below are joined with "&" instead of "?".
            var path = $"images/vorschau/artikel/{artikelId}?size={(int)size}";

            if (maxWidth > 0 || maxHeight > 0)
            {
                //limited image size
                path += $"&maxWidth={maxWidth}&maxHeight={maxHeight}";
            }

            return await GetObjectAsync<Image, MobileImageDto>(cancellationToken, path);
        }

        public async Task<Image> GetHerstellerImageByArtikelAsync(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight)
        {
            var path = $"images/hersteller/artikel/{artikelId}";

            if (maxWidth > 0 || maxHeight > 0)
            {
                //limited image size
                path += $"?maxWidth={maxWidth}&maxHeight={maxHeight}";
            }

            return await GetObjectAsync<Image, MobileImageDto>(cancellationToken, path);
        }

        /// <summary>
        /// Posts the FileImage to the same path that is used for listing images, passing identifier
        /// and true through to PostObjectAsync, and returns the Image mapped from the response.
        /// </summary>
        public async Task<Image> AddImageToArtikelAsync(CancellationToken cancellationToken, int artikelId, FileImage image, int maxWidth, int maxHeight, System.Guid identifier)
        {
            var path = $"images/artikel/{artikelId}";

            if (maxWidth > 0 || maxHeight > 0)
            {
                //limited image size
                path += $"?maxWidth={maxWidth}&maxHeight={maxHeight}";
            }

            return await PostObjectAsync<FileImage, MobileFileImageDto, Image, MobileImageDto>(cancellationToken, path, image, identifier, true);
        }
        #endregion
    }
}
