/*
 * A box place extended with an amount, the order it belongs to and a list of replenishment target
 * areas.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
    public class BoxForNachschubProduktion : BoxPlatz.BoxPlatz
    {
        public decimal Menge { get; set; }
        public int AuftragKey { get; set; }
        public string AuftragNr { get; set; }
        public List<NachschubZielbereich> Zielbereich { get; set; }
    }
}
