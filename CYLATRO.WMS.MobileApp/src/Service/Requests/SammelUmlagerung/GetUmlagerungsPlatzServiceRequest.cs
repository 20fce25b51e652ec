/*
 * Reuses GetLagerPlatzWithMengeServiceRequest, including its inherited Name property, but swaps
 * the service call so the lookup goes to GetUmlagerungsPlatzAsync of the storage place service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung
{
    public class GetUmlagerungsPlatzServiceRequest : GetLagerPlatzWithMengeServiceRequest, IGetUmlagerungsPlatzServiceRequest
    {
        #region Constructors

        public GetUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override async Task<WarenLagerPlatzWithMenge> FetchObjectAsync()
        {
            // Name comes from the base class and must be set before the request runs.
            return await this.GetService<ILagerPlatzService>().GetUmlagerungsPlatzAsync(this.CancellationTokenSource.Token, this.Name);
        }

        #endregion
    }
}
