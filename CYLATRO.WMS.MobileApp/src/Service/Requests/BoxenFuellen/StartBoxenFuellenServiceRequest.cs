/*
 * Starts box filling through the pick-list service for the value in PicklisteOrBestellNr and
 * returns the BoxenFuellenDaten it reports.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public class StartBoxenFuellenServiceRequest : ServiceObjectRequest<BoxenFuellenDaten>, IStartBoxenFuellenServiceRequest
    {
        public StartBoxenFuellenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public string? PicklisteOrBestellNr { get; set; }

        protected override async Task<BoxenFuellenDaten?> FetchObjectAsync()
        {
            // PicklisteOrBestellNr is nullable yet passed with the null-forgiving operator, so it
            // must be assigned before the request runs.
            return await GetService<IPicklisteService>().StartBoxenFuellenAsync(CancellationTokenSource.Token, PicklisteOrBestellNr!);
        }
    }
}
