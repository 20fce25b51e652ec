/*
 * Narrows the picking-location lookup of its base class by a Name string. It keeps the inherited
 * PicklistenPosId, the base constructor's settings (append mode, Limit 10) and the grouping. Only
 * the service call changes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class GetLagerPlatzForKommissionierungByNameServiceRequest : GetLagerPlatzForKommissionierungServiceRequest,
        IGetLagerPlatzForKommissionierungByNameServiceRequest

    {
        #region constructor

	    public GetLagerPlatzForKommissionierungByNameServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion


        /// <summary>
        /// Comparison string for the lagerplatz that are supposed to be returned
        /// </summary>
		public string Name { get; set; }
		protected override Task<List<LagerPlatzForKommissionierung>> FetchListAsync(int offset, int limit)
		{
            var service = GetService<ILagerPlatzService>();
			// Name is passed exactly as given, together with PicklistenPosId, and offset and limit
			// are forwarded for paging.
			return service.WarenLagerPlatzForKommissionierungByNameAsync(CancellationTokenSource.Token, PicklistenPosId, Name, offset, limit);
		}
	}
}
