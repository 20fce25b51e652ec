/*
 * Copies an order shown on a pick list into the app model.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePickBestellungDtoExtensions
    {
        public static PickBestellung Map(this MobilePickBestellungDto source)
        {
            return new PickBestellung
            {
                BestellNr = source.BestellNr,
                Firma = source.Firma,
                Vorname = source.Vorname,
                Name = source.Nachname,
                Key = source.BestellungKey?.kAuftrag ?? 0
            };
        }
    }
}
