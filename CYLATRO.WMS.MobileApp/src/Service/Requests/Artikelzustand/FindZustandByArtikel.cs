/*
 * Loads the conditions available for one article from IZustandService as a list request. The
 * service call takes only the token and ArtikelId, so the offset and limit given by the base are
 * not passed on.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
	public class FindZustandByArtikel: ServiceListRequest<Zustand>, IFindZustandByArtikel
	{
		#region Ctor

		public FindZustandByArtikel(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#endregion


		#region Properties

		public int ArtikelId { get; set; }

		#endregion

		protected override async Task<List<Zustand>> FetchListAsync(int offset, int limit)
		{
				return
					await
						GetService<IZustandService>()
							.FindZustandByArtikelAsync(CancellationTokenSource.Token, ArtikelId);
		}
	}
}
