/*
 * Maps a single booking into its transfer object, mapping the article info through its own Map
 * extension; a null ArtikelInfo stays null.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class SingleWarenBuchungExtensions
    {
        public static MobileSingleWarenBuchungDto Map(this SingleWarenBuchung source)
        {
            return new MobileSingleWarenBuchungDto
            {
                ArtikelInfo = source.ArtikelInfo?.Map(),
                Kommentar = source.Kommentar
            };
        }
    }
}
