/*
 * Loads the articles of one order together with their return status, page by page and optionally
 * narrowed by a search keyword. Changing AuftragId or SearchKeyword signals ParameterChanged to
 * the base group-list request. FetchListAsync then passes both, plus offset and limit, to the
 * article service.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public class GetAllArtikelFromAuftragServiceRequest
        : ServiceGroupListRequest<ArtikelWithRetourenStatus, RetourenStatusInfo>, IGetAllArtikelFromAuftragServiceRequest
    {
        public GetAllArtikelFromAuftragServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            // Enables append mode in the base request. Limit 5 is the page size that reaches
            // FetchListAsync as limit.
            IsAppendEnabled = true;
            Limit = 5;
        }

        private int _auftragId;
        private string _searchKeyWord;

        public string SearchKeyword
        {
            get => _searchKeyWord;
            set
            {
                // ParameterChanged runs only when Set returns true, so the setter notifies through
                // Set and the base request in one step.
                if (Set(ref _searchKeyWord, value, nameof(SearchKeyword)))
                {
                    ParameterChanged();
                }
            }
        }

        public int AuftragId
        {
            get => _auftragId;
            set
            {
                // Same pattern as the keyword. Both parameters reach the base request through
                // ParameterChanged.
                if (Set(ref _auftragId, value,  nameof(AuftragId)))
                {
                    ParameterChanged();
                }
            }
        }

        /// <summary>
        /// Builds a new ObservableCollection copied from ResultList on every read. Items added to
        /// ResultList later appear only on the next read, and edits to the returned collection
        /// never reach ResultList.
        /// </summary>
        public ObservableCollection<ArtikelWithRetourenStatus> ArtikelList =>
            new ObservableCollection<ArtikelWithRetourenStatus>(ResultList);

        protected override async Task<List<ArtikelWithRetourenStatus>> FetchListAsync(int offset, int limit)
        {
            // Offset and limit are forwarded, so with Limit 5 each call asks the service for at
            // most five articles.
            return await GetService<IArtikelService>()
                .FindAllArtikelFromAuftragAsync
                (
                    CancellationTokenSource.Token,
                    AuftragId,
                    SearchKeyword, 
                    offset, 
                    limit
                );
        }
    }
}
