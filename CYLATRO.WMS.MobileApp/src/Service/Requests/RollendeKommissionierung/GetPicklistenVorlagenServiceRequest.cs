/*
 * Loads the pick list templates for one picking cart. The caller sets PickWagenKey, and
 * FetchListAsync asks the pick-list service for the templates. It passes null as the third
 * argument and does not use paging.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetPicklistenVorlagenServiceRequest : ServiceListRequest<PicklistenVorlage>, IGetPicklistenVorlagenServiceRequest
    {
        public GetPicklistenVorlagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PickWagenKey { get; set; }

        protected override async Task<List<PicklistenVorlage>> FetchListAsync(int offset, int limit)
        {
            // The third argument is always null here. Offset and limit are ignored, so the full
            // template list is returned.
            return await GetService<IPicklisteService>().GetPicklistenVorlagenAsync(CancellationTokenSource.Token, PickWagenKey, null);
        }
    }
}
