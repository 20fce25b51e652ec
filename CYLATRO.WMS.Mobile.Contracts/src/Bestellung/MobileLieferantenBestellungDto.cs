/*
 * Summarises a supplier order for the mobile client: order and supplier keys, order number,
 * supplier name, creation and delivery dates, related order and external document numbers, a
 * comment, and flags for external warehouse and relocation.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Bestellung
{
    public class MobileLieferantenBestellungDto
    {
        [DataMember]
        public LieferantenBestellungKey LieferantenBestellungKey { get; set; }

        [DataMember]
        public LieferantKey LieferantenKey { get; set; }

        [DataMember]
        public string BestellNr { get; set; }

        [DataMember]
        public string Lieferant { get; set; }

        [DataMember]
        public DateTime Erstellt { get; set; }

        [DataMember]
        public DateTime Lieferdatum { get; set; }

        [DataMember]
        public bool IsExternalWarehouse { get; set; }

        [DataMember]
        public string BezugsAuftragsNr { get; set; }

        [DataMember]
        public string FremdbelegNr { get; set; }

        /// <summary>
        /// Nullable int, so a missing status is null rather than zero.
        /// </summary>
        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public string Kommentar { get; set; }

        [DataMember]
        public bool IsUmlagerung { get; set; }
    }
}
