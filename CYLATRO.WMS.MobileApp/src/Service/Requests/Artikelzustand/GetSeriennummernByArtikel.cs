/*
 * Loads the serial numbers for the article in ArtikelId from ISeriennummerService as a list
 * request. ArtikelId must be set before the fetch. The offset and limit arguments are not passed
 * on; the service receives only the cancellation token and the id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
	public class GetSeriennummernByArtikel : ServiceListRequest<Seriennummer>, IGetSeriennummernByArtikel
	{
		#region Ctor

		public GetSeriennummernByArtikel(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#endregion


		#region Properties

		public int ArtikelId { get; set; }

		#endregion
		
		protected override async Task<List<Seriennummer>> FetchListAsync(int offset, int limit)
		{
				return
					await
						GetService<ISeriennummerService>()
							.GetAllSeriennummerByArtikelAsync(CancellationTokenSource.Token, ArtikelId);
		}
	}
}
