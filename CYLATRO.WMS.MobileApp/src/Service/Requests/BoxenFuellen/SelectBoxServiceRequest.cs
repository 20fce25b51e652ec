/*
 * Tells the pick-list service to select a box for a pick list and an article info; it yields no
 * result object, only completion.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Threading.Tasks;

#nullable enable

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    public class SelectBoxServiceRequest : ServiceRequest, ISelectBoxServiceRequest
    {
        public SelectBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public BoxenFuellenArtikelInfo? ArtikelInfo { get; set; }

        public int PicklistenId { get; set; }

        protected override async Task FetchDataAsync()
        {
            // ArtikelInfo must be set before the request runs, since it is passed with the
            // null-forgiving operator.
            await GetService<IPicklisteService>().SelectBoxAsync(CancellationTokenSource.Token, PicklistenId, ArtikelInfo!, RequestId);
        }
    }
}
