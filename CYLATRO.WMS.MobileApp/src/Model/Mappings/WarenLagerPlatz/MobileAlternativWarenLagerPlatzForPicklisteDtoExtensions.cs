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
            // Quantity per piece, so that the reserved quantity is counted in pieces like
            // AnzahlAktuell; for example 12 in stock in 5 pieces gives 2.4, and 1 when the piece
            // count is 0.
            var anzahlKaPackStaendChenEinerVp = source.Stueckzahl > 0 ? source.MengeAktuell / source.Stueckzahl : 1;

            result.AssignValuesFrom(sourceArticle);
            result.MatchPicklistenVorlage = source.MatchPicklistenVorlage;
            // Divides by that count when it is positive, otherwise uses the reserved piece count.
            result.AnzahlReserviert = anzahlKaPackStaendChenEinerVp > 0 ? source.MengeAufPickliste / anzahlKaPackStaendChenEinerVp : source.StueckzahlAufPickliste;

            return result;
        }
    }
}
