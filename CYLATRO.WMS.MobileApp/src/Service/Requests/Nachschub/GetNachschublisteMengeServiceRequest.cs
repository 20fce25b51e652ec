/*
 * Fetches a single Nachschubliste object for the chosen list type from the replenishment service.
 * NachschublisteType is the only input, and FetchObjectAsync passes it on with the request's
 * cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public class GetNachschublisteMengeServiceRequest
        : ServiceObjectRequest<Model.Nachschubliste>, IGetNachschublisteMengeServiceRequest
    {
        public GetNachschublisteMengeServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Must be set before the request runs. Its default enum value is sent if it is left unset.
        /// </summary>
        public NachschublisteType NachschublisteType { get; set; }

        protected override async Task<Model.Nachschubliste> FetchObjectAsync()
        {
            return await GetService<INachschubService>()
                .GetNachschublisteMengeAsync(CancellationTokenSource.Token, NachschublisteType);
        }
    }
}
