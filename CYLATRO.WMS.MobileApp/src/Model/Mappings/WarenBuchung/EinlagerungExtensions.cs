/*
 * Turns the app's Einlagerung model into the MobileEinlagerungDto sent to the server. The article
 * list and the delivery-notice package are mapped through their own Map extensions.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.MobileApp.Model.Mappings.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Mappings.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class EinlagerungExtensions
    {
        public static MobileEinlagerungDto Map(this CYLATRO.WMS.MobileApp.Model.WarenBuchung.Einlagerung source)
        {
            return new MobileEinlagerungDto
            {
                Artikel = source.Artikel?.Select(item => item.Map()).ToList(),
                LieferAvisPaket = source.LieferAvisPaket?.Map(),
                LieferantKey = new LieferantKey(source.LieferantKey),
                LieferantenBestellungKey = new LieferantenBestellungKey(source.LieferantenBestellungKey),
                Lieferschein = source.Lieferschein,
                Lieferdatum = source.Lieferdatum,
                Kommentar = source.Kommentar
            };
        }
    }
}
