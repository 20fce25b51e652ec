/*
 * Looks up articles by an ArtikelSpeicher keyword as a list request, and ArtikelList exposes
 * ResultList itself, so a bound view sees entries as they are added.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class FindArtikelByArtikelSpeicherServiceRequest : ServiceListRequest<Artikel>, IFindArtikelByArtikelSpeicherServiceRequest<Artikel>
    {
        private string _keyword;

        public FindArtikelByArtikelSpeicherServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string SearchKeyword
        {
            set
            {
                // ParameterChanged runs only when Set reports that the keyword actually changed.
                if (Set(ref _keyword, value)) ParameterChanged();
            }
            get => _keyword;
        }

        public ObservableCollection<Artikel> ArtikelList => ResultList;

        /// <summary>
        /// The offset and limit supplied by the base are not forwarded, so the service receives
        /// only the token and the keyword.
        /// </summary>
        protected override async Task<List<Artikel>> FetchListAsync(int offset, int limit)
        {
            return await GetService<IArtikelService>().FindArtikelByArtikelSpeicherAsync(CancellationTokenSource.Token, SearchKeyword);
        }
    }
}
