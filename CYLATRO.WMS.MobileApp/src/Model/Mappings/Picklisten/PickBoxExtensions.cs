/*
 * Turns an app pick box back into its transfer object for sending, wrapping plain numbers into key
 * objects.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class PickBoxExtensions
    {
        public static MobilePickBoxDto Map(this PickBox source)
        {
            // The Status enum is sent as its int value. The box Key becomes a BoxPlatzKey, and
            // AuftragKey becomes a VerkaufAuftragKey.
            return new MobilePickBoxDto
            {
                AuftragMenge = source.AuftragMenge,
                AuftragKey = new VerkaufAuftragKey(source.AuftragKey),
                AuftragNr = source.AuftragNr,
                Status = (int)source.Status,
                BoxPlatzId = source.BoxPlatzId,
                BoxPlatzKey = new BoxPlatzKey(source.Key)
            };
        }
    }
}
