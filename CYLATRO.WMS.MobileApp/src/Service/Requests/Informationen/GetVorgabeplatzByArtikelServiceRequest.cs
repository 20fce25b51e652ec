using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="IGetVorgabeplatzByArtikelServiceRequest" />
    public class GetVorgabeplatzByArtikelServiceRequest : ServiceObjectRequest<Vorgabe>, IGetVorgabeplatzByArtikelServiceRequest
    {
        /// <inheritdoc />
        public GetVorgabeplatzByArtikelServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int ArtikelId { get; set; }

        /// <inheritdoc />
        protected override async Task<Vorgabe> FetchObjectAsync()
            => await GetService<IVorgabeplatzService>().FindVorgabeplatzByArtikelAsync(CancellationTokenSource.Token, ArtikelId);
    }
}
