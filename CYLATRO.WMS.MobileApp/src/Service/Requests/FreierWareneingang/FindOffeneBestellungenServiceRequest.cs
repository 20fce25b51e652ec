using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <inheritdoc cref="IFindOffeneBestellungenServiceRequest" />
    public class FindOffeneBestellungenServiceRequest : ServiceListRequest<LieferantenBestellung>, IFindOffeneBestellungenServiceRequest
    {
        /// <inheritdoc />
        public FindOffeneBestellungenServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int LieferanktKey { get; set; }

        /// <inheritdoc />
        protected override async Task<List<LieferantenBestellung>> FetchListAsync(int offset, int limit)
            => await GetService<IBestellungService>().FindOffeneBestellungenByLieferantAsync(CancellationTokenSource.Token, LieferanktKey);
    }
}
