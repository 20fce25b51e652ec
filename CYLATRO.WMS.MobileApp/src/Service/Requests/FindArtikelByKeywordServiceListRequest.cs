/*
 * Runs a paged keyword search for articles. The constructor sets pages of five with appending on,
 * and FetchListAsync passes the keyword together with the offset and limit it is given to
 * IArtikelService. Each page is added to ResultList, which ArtikelList exposes directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class FindArtikelByKeywordServiceListRequest : ServiceListRequest<Artikel>, IFindArtikelByKeywordServiceListRequest
    {
        private string _searchKeyword;

        public FindArtikelByKeywordServiceListRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            this.Limit = 5;
            this.IsAppendEnabled = true;
        }

        public string SearchKeyword
        {
            set
            {
                // ParameterChanged runs only when Set reports a new value, so assigning the same
                // keyword again signals nothing.
                if (Set(ref _searchKeyword, value)) ParameterChanged();
            }
            get => _searchKeyword;
        }

        public ObservableCollection<Artikel> ArtikelList => ResultList;

        protected override async Task<List<Artikel>> FetchListAsync(int offset, int limit)
        {
            return await GetService<IArtikelService>().FindArtikelBySearchKeyWordAsync(CancellationTokenSource.Token, SearchKeyword, offset, limit);
        }
    }
}
