/*
 * Binds the generic Umlagerung base, closed over WarenBuchungArtikelInfoWithArtikelKey, to the
 * IUmlagerungAufUmlagerungsPlatzServiceRequest and
 * IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest implementations. No behaviour is added here:
 * the class only fixes which two request interfaces the base class receives, so the dependency
 * container can tell this variant apart from the other Umlagerung variants.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class UmlagerungAufUmlagerungsPlatz : Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>, IUmlagerungAufUmlagerungsPlatz
    {
        /// <summary>
        /// Passes both requests unchanged to the base, in the order the base expects: the
        /// per-article request first, then the per-place request.
        /// </summary>
        public UmlagerungAufUmlagerungsPlatz(
            ILocalizationProvider localizationProvider,
            IUmlagerungAufUmlagerungsPlatzServiceRequest umlagerungServiceRequest,
            IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest platzUmlagerungServiceRequest)

            : base(localizationProvider, umlagerungServiceRequest, platzUmlagerungServiceRequest)
        {
        }
    }
}
