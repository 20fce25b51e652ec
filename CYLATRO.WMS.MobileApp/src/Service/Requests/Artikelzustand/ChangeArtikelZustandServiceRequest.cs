/*
 * Requests a condition change for a booking on a warehouse place from IWarenBuchungService and
 * returns the success result. WarenBuchung, ArtikelZustand and WarenLagerPlatz must be set before
 * the request runs, because FetchObjectAsync reads them at that moment.
 */
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
	public class ChangeArtikelZustandServiceRequest: ServiceObjectRequest<WarenBuchungSuccessfull>, IChangeArtikelZustandServiceRequest
	{
		#region Ctor

		public ChangeArtikelZustandServiceRequest(IServiceProvider serviceProvider): base(serviceProvider)
		{
		}

		#endregion


		#region Properties

		public WarenBuchungArtikelZustand WarenBuchung { get; set; }
		public int ArtikelZustand { get; set; }
		public int WarenLagerPlatz { get; set; }

		#endregion


		protected override async Task<WarenBuchungSuccessfull> FetchObjectAsync()
		{
				// The request's cancellation token and RequestId go along, so the service call can
				// be cancelled with the request.
				return await GetService<IWarenBuchungService>().ArtikelzustandAsync(CancellationTokenSource.Token,
					WarenLagerPlatz,
					ArtikelZustand,
					WarenBuchung,
					RequestId);
		}
	}
}
