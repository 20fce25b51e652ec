using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobileAlternativWarenLagerPlatzForPicklisteDtoExtensions
    {
        /// <summary>
        /// Maps an alternative bin for a pick list, starting from the shared article and bin
        /// fields.
        /// </summary>
        public static AlternativWarenLagerPlatzForPickliste Map(this MobileAlternativWarenLagerPlatzForPicklisteDto source)
        {
            var sourceArticle = MobileWarenLagerPlatzArtikelWithMhdChargeDtoExtensions.Map(source);
            var result = new AlternativWarenLagerPlatzForPickliste();
            // Full units in one packing unit; for example 12 in stock with 5 per unit gives 2, and
            // 1 whenever stock is not below the unit size or the size is 0.
            var anzahlKaPackStaendChenEinerVp = source.Stueckzahl > 0 && source.MengeAktuell < source.Stueckzahl ? source.MengeAktuell / source.Stueckzahl : 1;

            result.AssignValuesFrom(sourceArticle);
            result.MatchPicklistenVorlage = source.MatchPicklistenVorlage;
            // Divides by that count when it is positive, otherwise uses the reserved piece count.
            result.AnzahlReserviert = anzahlKaPackStaendChenEinerVp > 0 ? source.MengeAufPickliste / anzahlKaPackStaendChenEinerVp : source.StueckzahlAufPickliste;

            return result;
        }
    }
}
