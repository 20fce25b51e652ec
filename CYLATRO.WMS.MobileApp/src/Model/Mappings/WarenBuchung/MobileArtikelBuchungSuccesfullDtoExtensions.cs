/*
 * Turns the server's per-article booking result into the app's EinlagerungSuccesfull model,
 * copying quantities, list index and the over-quantity flag.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.EinlagerungSuccesfull;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileArtikelBuchungSuccesfullDtoExtensions
    {
        public static Target Map(this MobileArtikelBuchungSuccesfullDto source)
        {
            return new Target
            {
                ArtikelKey = source.ArtikelKey?.kArtikel ?? 0,
                ListIndex = source.ListIndex,
                ArtikelNummer = source.ArtikelNummer,
                Menge = source.Menge,
                Stueckzahl = source.Stueckzahl,
                IsUebermenge = source.IsUebermenge
            };
        }
    }
}
