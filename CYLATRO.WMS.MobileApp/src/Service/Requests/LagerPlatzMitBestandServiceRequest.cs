/*
 * A variant of the place lookup that calls FindLagerPlatzMitBestandAsync instead, using the Name
 * it inherits.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class LagerPlatzMitBestandServiceRequest : LagerPlatzServiceRequest,
        ILagerPlatzMitBestandServiceRequest
    {
        public LagerPlatzMitBestandServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Only Name is passed here, so the inherited CheckActive flag has no effect on this
        /// lookup.
        /// </summary>
        protected override async Task<WarenLagerPlatz> FetchObjectAsync()
        {
            return await GetService<ILagerPlatzService>().FindLagerPlatzMitBestandAsync(
                CancellationTokenSource.Token, Name);
        }
    }
}
