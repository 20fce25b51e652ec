/*
 * Switches a pick list position to another storage location through IPicklisteService and returns
 * the resulting PickDaten.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class KommissionierungLagerplatzTauschenServiceRequest : ServiceObjectRequest<PickDaten>, IKommissionierungLagerplatzTauschenServiceRequest
    {
        #region constructor

	    public KommissionierungLagerplatzTauschenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

	    #endregion

        /// <summary>
        /// This id and LagerPlatzId are plain auto-properties. Both default to 0 and are sent
        /// unchecked.
        /// </summary>
        public int PicklistePosId { get; set; }
        public int LagerPlatzId { get; set; }

        public PicklistenSortOptions PicklistenSortOptions { get; set; }
        protected override Task<PickDaten> FetchObjectAsync()
		{
            var service = GetService<IPicklisteService>();
			// The order is PicklistePosId, LagerPlatzId, then the sort options. No RequestId is
			// passed, unlike in PickArtikelServiceRequest.
			return service.LagerplatzTauschenAsync(CancellationTokenSource.Token, PicklistePosId, LagerPlatzId, PicklistenSortOptions);
		}   
	}
}
