/*
 * Fetches, page by page, the articles with their condition on one warehouse place from
 * IArtikelService, without a keyword. The constructor sets IsAppendEnabled and a Limit of 5 for
 * the base paging. WarenLagerPlatzId must be set before a fetch.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
	public class FindArtikelWithZustandAufWarenLagerPlatzServiceRequest: ArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelWithZustandAufWarenLagerPlatzItem>, IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest
	{
		#region Fields

		private string _searchKeyword;

		#endregion


		#region Ctor

		public FindArtikelWithZustandAufWarenLagerPlatzServiceRequest(IServiceProvider serviceProvider) 
			: base(serviceProvider)
		{
			IsAppendEnabled = true;
			Limit = 5;
		}

		#endregion


		#region Properties

		public int WarenLagerPlatzId { get; set; }

		public string SearchKeyword
		{
			get { return _searchKeyword; }
			set { Set(ref _searchKeyword, value); }
		}

		/// <summary>
		/// Each read builds a new ObservableCollection from ResultList, so callers get a separate
		/// copy rather than a live view.
		/// </summary>
		public ObservableCollection<ArtikelWithZustandAufWarenLagerPlatzItem> ArtikelList => new ObservableCollection<ArtikelWithZustandAufWarenLagerPlatzItem>(ResultList);

		#endregion


		protected override async Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> FetchListAsync(int offset,
			int limit)
		{
				// Passes null as the keyword; the ByKeyword subclass overrides this to pass
				// SearchKeyword instead.
				return await GetService<IArtikelService>().GetAllArtikelWithZustandAufWarenLagerPlatzAsync(CancellationTokenSource.Token, WarenLagerPlatzId, null, offset, limit);
		}
	}
}
