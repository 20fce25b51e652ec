/*
 * Asks the picklist service to swap two boxes of a picklist and hands back the PickDaten it
 * returns. All four properties must be set before the base request calls FetchObjectAsync; any int
 * left unset reaches the service as 0.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class BoxenTauschenServiceRequest : ServiceObjectRequest<PickDaten>, IBoxenTauschenServiceRequest
    {
        #region Constructors

        public BoxenTauschenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties
        public int PicklistenId { get; set; }

        public PicklistenSortOptions PicklistenSortOptions { get; set; }

        public int FirstBoxId { get; set; }

        public int SecondBoxId { get; set; }
        #endregion

        #region Methods

        protected override Task<PickDaten> FetchObjectAsync()
        {
            // The sort options go last here, after both box ids, even though they come second
            // among the properties.
            return this.GetService<IPicklisteService>().BoxenTauschenAsync(this.CancellationTokenSource.Token, this.PicklistenId, this.FirstBoxId, this.SecondBoxId,this.PicklistenSortOptions);
        }

        #endregion
    }
}
