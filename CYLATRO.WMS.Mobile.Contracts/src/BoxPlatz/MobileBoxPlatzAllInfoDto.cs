/*
 * Extends the base box-slot data with a storage-slot key and name, the order text, target and
 * actual quantities in the box, a status, a timestamp and an info flag.
 */
using System;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz
{    
    public class MobileBoxPlatzAllInfoDto : MobileBoxPlatzDto
    {
        /// <summary>
        /// The status numbers are set and spaced apart, so 25 sits between 20 and 30, and sorting
        /// by value runs Leer, BestellungZugewiesen, BestellungNichtKomplett, Gedruckt.
        /// </summary>
        public enum BoxPlatzStatus { Leer = 10, BestellungZugewiesen = 20, BestellungNichtKomplett = 25, Gedruckt = 30 };
        /// <summary>
        /// Info has no set numbers, so NoAuftrag is 0 and is what an unset Info reads as.
        /// </summary>
        public enum BoxPlatzInfo { NoAuftrag, Teillieferung, Vorkommissionieren, Sperre, Prio, NichtKomplett, Druckfehler };

        [DataMember]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        [DataMember]
        public string Bestellung { get; set; }

        [DataMember]
        public decimal SollMengeInBox { get; set; }

        [DataMember]
        public decimal IstMengeInBox { get; set; }

        [DataMember]
        public BoxPlatzStatus Status { get; set; }

        [DataMember]
        public DateTime Zeitstempel { get; set; }

        [DataMember]
        public string WarenlagerPlatz { get; set; }

        [DataMember]
        public BoxPlatzInfo Info { get; set; }
    }
}
