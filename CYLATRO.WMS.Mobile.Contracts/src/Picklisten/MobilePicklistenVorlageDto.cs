/*
 * Describes one pick-list Vorlage through its identity, its linked order key, and display and
 * behaviour settings such as Color, QuickSlot and VorschauDeaktiv.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobilePicklistenVorlageDto
    {
        [DataMember]
        public PicklisteVorlageKey PicklistenVorlageKey { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public VerkaufAuftragKey AuftragKey { get; set; }

        [DataMember]
        public string Color { get; set; }

        [DataMember]
        public int PicklistenVorlagenTyp { get; set; }

        [DataMember]
        public string Kommentar { get; set; }

        [DataMember]
        public int QuickSlot { get; set; }

        [DataMember]
        public bool VorschauDeaktiv { get; set; }

        /// <summary>
        /// It starts at -1, so a count that was never set differs from a real count of zero
        /// reserved orders.
        /// </summary>
        [DataMember]
        public int AnzahlReservierterAuftraege { get; set; } = -1;
    }
}
