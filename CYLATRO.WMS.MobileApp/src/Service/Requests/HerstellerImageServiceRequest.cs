/*
 * Loads a Hersteller image for an article at a requested size, passing ArtikelId, Width and Heigth
 * with the cancellation token to IImageService.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Image;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class HerstellerImageServiceRequest : ServiceObjectRequest<Image>, IHerstellerImageServiceRequest
    {
        public HerstellerImageServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int ArtikelId { get; set; }

        /// <summary>
        /// Width and Heigth stay 0 unless they are set and are forwarded as they are, and none of
        /// the three properties notifies on change.
        /// </summary>
        public int Width { get; set; }

        public int Heigth { get; set; }

        protected override async Task<Image> FetchObjectAsync()
        {
            return await GetService<IImageService>().GetHerstellerImageByArtikelAsync(CancellationTokenSource.Token, ArtikelId, Width, Heigth);
        }
    }
}
