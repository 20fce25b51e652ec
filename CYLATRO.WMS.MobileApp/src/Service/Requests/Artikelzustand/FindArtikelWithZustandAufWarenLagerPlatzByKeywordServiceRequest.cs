/*
 * Narrows the base search for articles with their condition on a warehouse place by SearchKeyword.
 * It keeps the base request's place id, its Limit of 5 and its append setting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
	public class FindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest : FindArtikelWithZustandAufWarenLagerPlatzServiceRequest, IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest
	{
		#region Ctor

		public FindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest(IServiceProvider serviceProvider) 
			: base(serviceProvider)
		{
		}

		#endregion


		protected override async Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> FetchListAsync(int offset, int limit)
		{
				// Uses the same service call as the base, but passes SearchKeyword where the base
				// passes null.
				return await
					GetService<IArtikelService>()
						.GetAllArtikelWithZustandAufWarenLagerPlatzAsync(CancellationTokenSource.Token,
							WarenLagerPlatzId,
							SearchKeyword,
							Offset,
							Limit);
		}
	}
}
