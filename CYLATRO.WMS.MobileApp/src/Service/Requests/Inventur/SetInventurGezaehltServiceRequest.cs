/*
 * Marks an inventory as counted. It sends InventurId, the cancellation token and RequestId to the
 * inventory service and returns the updated Inventur model.
 */
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    /// <inheritdoc cref="ISetInventurGezaehltServiceRequest" />
    public class SetInventurGezaehltServiceRequest : ServiceObjectRequest<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur>, ISetInventurGezaehltServiceRequest
    {
        /// <inheritdoc />
        public SetInventurGezaehltServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int InventurId { get; set; }

        /// <inheritdoc />
        protected override async Task<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur> FetchObjectAsync()
        {
            // The model is named in full because, inside this Inventur namespace, the bare name
            // Inventur would resolve to the namespace itself.
            return await GetService<IInventurService>().SetInventurGezaehltAsync(CancellationTokenSource.Token, InventurId, RequestId);
        }
    }
}
