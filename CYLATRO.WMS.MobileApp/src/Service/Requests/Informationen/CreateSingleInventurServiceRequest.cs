/*
 * Creates a single inventory count for one storage location. It passes LagerplatzKey, the
 * cancellation token and RequestId to the inventory service and returns the created Inventur
 * model.
 */
using System.Threading.Tasks;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    /// <inheritdoc cref="ICreateSingleInventurServiceRequest" />
    public class CreateSingleInventurServiceRequest : ServiceObjectRequest<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur>, ICreateSingleInventurServiceRequest
    {
        /// <inheritdoc />
        public CreateSingleInventurServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public int LagerplatzKey { get; set; }

        /// <inheritdoc />
        protected override async Task<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur> FetchObjectAsync()
        {
            // The model type is written out in full in this class. Inside this namespace, the bare
            // name Inventur would resolve to the sibling Requests.Inventur namespace, not to the
            // model.
            return await GetService<IInventurService>().CreateSingleInventurAsync(CancellationTokenSource.Token, LagerplatzKey, RequestId);
        }
    }
}
