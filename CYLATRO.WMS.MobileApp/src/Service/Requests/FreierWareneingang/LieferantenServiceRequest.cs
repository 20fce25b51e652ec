/*
 * Loads suppliers page by page from the supplier service. Each call forwards the offset and limit
 * it is given, unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lieferant;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <inheritdoc cref="ILieferantenServiceRequest" />
    public class LieferantenServiceRequest : ServiceListRequest<Lieferant>, ILieferantenServiceRequest
    {
        /// <inheritdoc />
        public LieferantenServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // Append mode and a page size of 10 are set in the constructor, so both are already in
            // place for the very first load.
            IsAppendEnabled = true;
            Limit = 10;
        }

        /// <inheritdoc />
        protected override async Task<List<Lieferant>> FetchListAsync(int offset, int limit)
            => await GetService<ILieferantService>().GetLieferantenAsync(CancellationTokenSource.Token, offset, limit);
    }
}
