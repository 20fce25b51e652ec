/*
 * Pages through the storage locations offered for one pick list position, loaded from
 * ILagerPlatzService. The base is a group list request whose second type argument is MhdCharge,
 * and this class overrides only FetchListAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class GetLagerPlatzForKommissionierungServiceRequest : ServiceGroupListRequest<LagerPlatzForKommissionierung, MhdCharge>,
        IGetLagerPlatzForKommissionierungServiceRequest

    {
        #region constructor

        public GetLagerPlatzForKommissionierungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // Append mode and the Limit of 10 apply to this class and also to
            // GetLagerPlatzForKommissionierungByNameServiceRequest, whose constructor chains to
            // this one.
            IsAppendEnabled = true;
            Limit = 10;
        }

        #endregion

        /// <summary>
        /// Requested PicklistenPosId
        /// </summary>
		public int PicklistenPosId { get; set; }
		protected override Task<List<LagerPlatzForKommissionierung>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<ILagerPlatzService>();
			// Offset and limit come from the base and are passed on unchanged.
			return service.WarenLagerPlatzForKommissionierungAsync(CancellationTokenSource.Token, PicklistenPosId, offset, limit);
		}
	}
}
