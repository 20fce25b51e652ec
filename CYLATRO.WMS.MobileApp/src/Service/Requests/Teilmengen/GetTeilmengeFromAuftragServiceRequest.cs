/*
 * Loads the subset stock values of one order position from the article service as a list request.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public class GetTeilmengeFromAuftragServiceRequest : ServiceListRequest<AuftragSubsetStockValue>, IGetTeilmengeFromAuftragServiceRequest
    {
        #region Constructors

        public GetTeilmengeFromAuftragServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        public int AuftragPosId { get; set; }

        #endregion

        #region Methods

        protected override Task<List<AuftragSubsetStockValue>> FetchListAsync(int offset, int limit)
        {
            // The service task is returned without awaiting, so a GetService failure is thrown
            // synchronously. Offset and limit are not forwarded, which leaves AuftragPosId as the
            // only input besides the token.
            return this.GetService<IArtikelService>().GetTeilmengeFromAuftragAsync(this.CancellationTokenSource.Token, this.AuftragPosId);
        }

        #endregion
    }
}
