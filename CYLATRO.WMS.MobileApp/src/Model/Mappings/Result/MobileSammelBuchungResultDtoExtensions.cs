/*
 * Builds a storage-in result in two layers. The plain booking mapper supplies the shared success
 * fields, and this mapper adds the booked counts, the per-article errors, the booked entries and
 * the booked package. The free goods-receipt mapper uses this result as its base.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Mappings.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Result
{
    public static class MobileSammelBuchungResultDtoExtensions
    {
        public static EinlagerungResult Map(this MobileSammelBuchungResultDto source)
        {
            var warenBuchungResult = MobileWarenBuchungSuccessfullDtoExtensions.Map(source);
            var sammelbuchungResult = new EinlagerungResult
            {
                ErfolgreichGebuchteMenge = source.ErfolgreichGebuchteMenge,
                ErfolgreichGebuchteStueckzahl = source.ErfolgreichGebuchteStueckzahl,
                FehlerBeiArtikelEingabe = source.FehlerBeiArtikelEingabe?.Select(item => item.Map()).ToList(),
                ErfolgreichGebucht = source.ErfolgreichGebucht?.Select(item => item.Map()).ToList(),
                ErfolgreichGebuchtesPaket = source.ErfolgreichGebuchtesPaket?.Map()
            };

            // This is called last, so any value it assigns takes precedence over those set in the
            // initializer.
            sammelbuchungResult.AssignValuesFrom(warenBuchungResult);
            return sammelbuchungResult;
        }
    }
}
