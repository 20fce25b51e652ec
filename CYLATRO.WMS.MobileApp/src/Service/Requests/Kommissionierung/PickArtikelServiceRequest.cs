/*
 * Records a pick of an article on a pick list through IPicklisteService and returns the PickDaten
 * from the service.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
	public class PickArtikelServiceRequest : ServiceObjectRequest<PickDaten>, IPickArtikelServiceRequest
	{
        public PickArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider){}
        
        public PickArtikelInfo ArtikelInfo { get; set; }
        public int PicklistenId { get; set; }

        public PicklistenSortOptions PicklistenSortOptions { get; set; }

        protected override Task<PickDaten> FetchObjectAsync()
		{
            var service = GetService<IPicklisteService>();
			// PicklistenId comes before ArtikelInfo in this call, followed by the sort options and
			// RequestId.
			return service.PickArtikelAsync(CancellationTokenSource.Token,   PicklistenId, ArtikelInfo, PicklistenSortOptions, RequestId);
        }
	}
}
