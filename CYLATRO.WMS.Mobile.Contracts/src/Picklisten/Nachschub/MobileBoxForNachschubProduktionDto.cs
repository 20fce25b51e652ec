/*
 * Extends box-slot data with a Menge, the order key and number, and a list of target areas. The
 * inherited AssignValuesFromObject copies only the three base fields, not these.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileBoxForNachschubProduktionDto : MobileBoxPlatzDto
    {
        [DataMember]
        public decimal Menge { get; set; }

        [DataMember]
        public VerkaufAuftragKey AuftragKey { get; set; }

        [DataMember]
        public string AuftragNr { get; set; }

        [DataMember]
        public List<MobileNachschubZielbereichDto> Zielbereich { get; set; }
    }
}
