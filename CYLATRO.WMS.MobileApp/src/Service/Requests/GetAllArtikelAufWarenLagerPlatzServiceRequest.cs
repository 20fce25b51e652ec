/*
 * Lists ArtikelAufPlatzMitMhdChargen groups for the place given by PlatzId, five per page with
 * appending on. Each page is fetched by passing PlatzId, SearchKeyword, offset and limit to
 * IArtikelService, and ServiceGroupListRequest merges groups that are split across pages.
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
    public class GetAllArtikelAufWarenLagerPlatzServiceRequest : ArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelAufPlatzMitMhdChargen>, IGetAllArtikelAufWarenLagerPlatzServiceRequest
    {
        private string _searchKeyword;

        public GetAllArtikelAufWarenLagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            this.IsAppendEnabled = true;
            this.Limit = 5;
        }

        /// <summary>
        /// This is a plain property, so changing PlatzId does not call ParameterChanged.
        /// </summary>
        public int PlatzId { get; set; }

        public string SearchKeyword
        {
            set
            {
                // The value is stored through Set only, and the setter does not call
                // ParameterChanged.
                this.Set(ref _searchKeyword, value);
            }
            get => _searchKeyword;
        }

        /// <summary>
        /// Builds a new collection copied from ResultList on every read, so appends to ResultList
        /// made later do not show up in a copy already taken.
        /// </summary>
        public ObservableCollection<ArtikelAufPlatzMitMhdChargen> ArtikelList => new ObservableCollection<ArtikelAufPlatzMitMhdChargen>(ResultList);

        protected override async Task<List<ArtikelAufPlatzMitMhdChargen>> FetchListAsync(int offset, int limit)
        {
            return await GetService<IArtikelService>().GetAllArtikelAufWarenLagerPlatzAsync(CancellationTokenSource.Token, PlatzId, SearchKeyword, offset, limit);
        }
    }
}
