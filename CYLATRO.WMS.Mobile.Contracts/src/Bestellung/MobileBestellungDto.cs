/*
 * Carries a single sales-order key and nothing else.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Bestellung
{
    public class MobileBestellungDto
    {
        public VerkaufAuftragKey BestellungKey { get; set; }
    }
}
