/*
 * Sends a print request: the three properties are read when the fetch runs and passed with the
 * cancellation token to IDruckService.DruckenAsync, whose VorlagensetEinstellung becomes the
 * result object.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class ExecuteDruckServiceRequest : ServiceObjectRequest<VorlagensetEinstellung>, IExecuteDruckServiceRequest
    {
        public ExecuteDruckServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// These are plain auto-properties that trigger no reload, so all three must be assigned
        /// before the fetch runs.
        /// </summary>
        public VorlagensetTyp DruckVorlagensetTyp { get; set; }

        public int ObjectKey { get; set; }

        public int VorlagenSetKey { get; set; }

        protected override async Task<VorlagensetEinstellung> FetchObjectAsync()
        {
            return await base.GetService<IDruckService>().DruckenAsync(base.CancellationTokenSource.Token, DruckVorlagensetTyp, ObjectKey, VorlagenSetKey);
        }
    }
}
