/*
 * Differs from GetAllArtikelInBoxServiceRequest only in the interface it implements, which gives
 * it a type distinct from the first-box request; all fetching is inherited.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetAllArtikelInSecondBoxServiceRequest : GetAllArtikelInBoxServiceRequest, IGetAllArtikelInSecondBoxServiceRequest
    {
        #region Constructors

        public GetAllArtikelInSecondBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion
    }
}
