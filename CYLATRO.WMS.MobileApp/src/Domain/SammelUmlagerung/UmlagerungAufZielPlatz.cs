/*
 * Binds the generic Umlagerung base, closed over WarenBuchungArtikelInfoWithArtikelKey, to the
 * IUmlagerungAufZielPlatzServiceRequest and IPlatzUmlagerungAufZielPlatzServiceRequest
 * implementations. The class adds no behaviour of its own. Its distinct constructor signature and
 * interface let the container inject it separately from the UmlagerungAufUmlagerungsPlatz variant.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class UmlagerungAufZielPlatz : Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>, IUmlagerungAufZielPlatz
    {
        /// <summary>
        /// Forwards both requests to the base unchanged, with the per-article request before the
        /// per-place request.
        /// </summary>
        public UmlagerungAufZielPlatz(
            ILocalizationProvider localizationProvider,
            IUmlagerungAufZielPlatzServiceRequest umlagerungServiceRequest,
            IPlatzUmlagerungAufZielPlatzServiceRequest platzUmlagerungServiceRequest)

            : base(localizationProvider, umlagerungServiceRequest, platzUmlagerungServiceRequest)
        {
        }
    }
}
