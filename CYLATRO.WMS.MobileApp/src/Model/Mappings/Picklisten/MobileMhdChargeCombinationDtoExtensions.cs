/*
 * Builds a pick-list batch record in two steps: the plain batch mapper fills the shared fields,
 * and then the pick-specific fields are set.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobileMhdChargeCombinationDtoExtensions
    {
        public static MhdChargeForPickliste Map(this MobileMhdChargeCombinationDto source)
        {
            // The combination DTO is passed to the plain batch mapper, which fills
            // AnzahlVerfuegbar from StueckzahlAktuell alone.
            var model = MobileMhdChargeDtoExtensions.Map(source);

            var result = new MhdChargeForPickliste();
            result.AssignValuesFrom(model);

            // This has to come after AssignValuesFrom, because it replaces the piece-count-only
            // amount with one that also takes MengeAktuell into account.
            result.AnzahlVerfuegbar = MengenUtils.GetAnzahl(source.StueckzahlAktuell, source.MengeAktuell);
            result.IsCutNeeded = source.IsCutNeeded;

            return result;
        }
    }
}
