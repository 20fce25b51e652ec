/*
 * Reads the current state of one AutoStore port, identified by PortId, from the AutoStore service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.AutoStore
{
    public class GetAutoStorePortStateServiceRequest : ServiceObjectRequest<AutoStorePortState>, IGetAutoStorePortStateServiceRequest
    {
        private int _portId;

        public GetAutoStorePortStateServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PortId
        {
            get => _portId;
            set
            {
                // ParameterChanged is called only when Set returns true, unlike the other
                // AutoStore requests, whose PortId setters call it on every assignment.
                if (Set(ref _portId, value))
                {
                    ParameterChanged();
                }
            }
        }

        protected override async Task<AutoStorePortState?> FetchObjectAsync()
        {
            return await GetService<IAutoStoreService>().GetPortStateAsync(CancellationTokenSource.Token, PortId);
        }
    }
}
