/*
 * Fills a box for a pick list through the pick-list service and returns the BoxenFuellenDaten it
 * reports, sending PicklistenId, ArtikelInfo and the request ID.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public class FuelleBoxServiceRequest : ServiceObjectRequest<BoxenFuellenDaten>, IFuelleBoxServiceRequest
    {
        public FuelleBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public BoxenFuellenArtikelInfo? ArtikelInfo { get; set; }

        public int PicklistenId { get; set; }

        protected override async Task<BoxenFuellenDaten?> FetchObjectAsync()
        {
            // ArtikelInfo is nullable but passed with the null-forgiving operator, so it must be
            // set before the request runs.
            return await GetService<IPicklisteService>().FuelleBoxAsync(CancellationTokenSource.Token, PicklistenId, ArtikelInfo!, RequestId);
        }
    }
}
