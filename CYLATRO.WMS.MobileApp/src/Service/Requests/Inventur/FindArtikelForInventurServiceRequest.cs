/*
 * Adds no members of its own. All lookup behaviour comes from
 * FindArtikelByArtikelSpeicherServiceRequest, and this class only exposes that behaviour under
 * IFindArtikelForInventurServiceRequest.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
	public class FindArtikelForInventurServiceRequest : FindArtikelByArtikelSpeicherServiceRequest,
        IFindArtikelForInventurServiceRequest
    {
        #region constructor

	    public FindArtikelForInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

	    #endregion
	}
}
