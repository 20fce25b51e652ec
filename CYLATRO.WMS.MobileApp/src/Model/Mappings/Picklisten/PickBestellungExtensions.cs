/*
 * Works in the reverse direction, turning an app order back into the transfer object sent to the
 * server.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class PickBestellungExtensions
    {
        public static MobilePickBestellungDto Map(this PickBestellung source)
        {
            // The model's Name fills Nachname, and the plain Key is wrapped in a new
            // VerkaufAuftragKey.
            return new MobilePickBestellungDto
            {
                BestellNr = source.BestellNr,
                Firma = source.Firma,
                Vorname = source.Vorname,
                Nachname = source.Name,
                BestellungKey = new VerkaufAuftragKey(source.Key)
            };
        }
    }
}
