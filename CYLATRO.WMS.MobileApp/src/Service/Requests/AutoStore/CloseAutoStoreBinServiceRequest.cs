/*
 * Asks the AutoStore service to close the bin at the port given by PortId and returns the port
 * state it reports, passing Options and the base request's RequestId along.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore
{
    public class CloseAutoStoreBinServiceRequest : ServiceObjectRequest<AutoStorePortState>, ICloseAutoStoreBinServiceRequest
    {
        private int _portId;

        /// <summary>
        /// Starts as a fresh default options object, so CloseBinAsync receives null only if a
        /// caller assigns null.
        /// </summary>
        public AutoStoreCloseBinOptions Options { get; set; } = new AutoStoreCloseBinOptions();

        public CloseAutoStoreBinServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PortId
        {
            get => _portId;
            // Every assignment calls ParameterChanged, even when the new value equals the old one.
            set
            {
                _portId = value;
                ParameterChanged();
            }
        }

        protected override async Task<AutoStorePortState?> FetchObjectAsync()
        {
            return await GetService<IAutoStoreService>().CloseBinAsync(CancellationTokenSource.Token, PortId, Options, RequestId);
        }
    }
}
