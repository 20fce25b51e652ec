/*
 * Looks up one production replenishment pick list by its pick list number. The caller sets
 * PicklistenNr, and FetchObjectAsync returns the matching NachschubSearchResult from the
 * production replenishment service.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
namespace CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion
{
    public class
        GetNachschubProduktionPicklisteServiceRequest : ServiceObjectRequest<NachschubSearchResult>,
        IGetNachschubProduktionPicklisteServiceRequest
    {
        public GetNachschubProduktionPicklisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Text number of the pick list, passed to the service unchanged. There is no check here
        /// for a null or empty value.
        /// </summary>
        public string PicklistenNr { get; set; }

        protected override Task<NachschubSearchResult> FetchObjectAsync()
        {
            return GetService<INachschubProduktionService>()
                .GetPicklisteAsync(CancellationTokenSource.Token, PicklistenNr);
        }
    }
}
