/*
 * Gives a paged list of ArtikelInBox entries for one place, five per page with appending on, and
 * assigning PlatzId both flags a parameter change and calls Refresh at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetAllArtikelInBoxServiceRequest : ServiceListRequest<ArtikelInBox>, IGetAllArtikelInBoxServiceRequest
    {
        private int _platzId;

        public GetAllArtikelInBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            this.Limit = 5;
            this.IsAppendEnabled = true;
        }
        public int PlatzId
        {
            get => _platzId;
            // The setter does no equality check, so assigning the same PlatzId again still calls
            // ParameterChanged and Refresh.
            set
            {
                _platzId = value;
                ParameterChanged();
                Refresh();
            }
        }
        protected override async Task<List<ArtikelInBox>> FetchListAsync(int offset, int limit)
        {
            // Passes the request's Offset and Limit properties, not the offset and limit
            // parameters of this method.
            return await GetService<IArtikelService>().GetAllArtikelInBoxAsync(CancellationTokenSource.Token, PlatzId, Offset, Limit);
        }
    }
}
