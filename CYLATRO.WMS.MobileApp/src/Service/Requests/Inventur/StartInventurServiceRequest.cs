/*
 * Starts an inventory by sending InventurId and the cancellation token to the inventory service,
 * which returns the InventurDaten for that count; no RequestId is passed.
 */
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <inheritdoc cref="IStartInventurServiceRequest" />
    public class StartInventurServiceRequest : ServiceObjectRequest<InventurDaten>, IStartInventurServiceRequest
    {
        /// <inheritdoc />
        public StartInventurServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int InventurId { get; set; }

        /// <inheritdoc />
        protected override async Task<InventurDaten> FetchObjectAsync()
        {
            // InventurId is read only at this point, so it must be set before the request runs.
            return await GetService<IInventurService>().StartInventurAsync(CancellationTokenSource.Token, InventurId);
        }
    }
}
