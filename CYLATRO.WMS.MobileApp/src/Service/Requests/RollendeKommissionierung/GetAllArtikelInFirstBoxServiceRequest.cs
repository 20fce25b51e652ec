/*
 * Adds nothing to GetAllArtikelInBoxServiceRequest except the constructor and its own interface,
 * so construction and fetching both come from the base.
 */
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetAllArtikelInFirstBoxServiceRequest : GetAllArtikelInBoxServiceRequest, IGetAllArtikelInFirstBoxServiceRequest
    {
        #region Constructors

        public GetAllArtikelInFirstBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

    }
}
