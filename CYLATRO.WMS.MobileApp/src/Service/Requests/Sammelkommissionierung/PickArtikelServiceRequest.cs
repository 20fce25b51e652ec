/*
 * Takes over the Kommissionierung pick request unchanged and adds only its Sammelkommissionierung
 * interface.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// The base type must stay namespace-qualified: left unqualified, PickArtikelServiceRequest
    /// would name this class itself and form a circular base.
    /// </summary>
    public class PickArtikelServiceRequest : Kommissionierung.PickArtikelServiceRequest,IPickArtikelServiceRequest
    {
        #region Constructors

        public PickArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion

        #region Properties

        // Ist identisch mit dem shared model (Kommissionierung.PickArtikelServiceRequest)

        #endregion

    }
}
