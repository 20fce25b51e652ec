/*
 * Describes one Nachschub search hit: the pick-list and storage-slot keys, a Name, the number of
 * orders, the article amount and the slot's WarenlagerPlatzTyp. AnzahlAuftrage is an int count,
 * while ArtikelMenge is a decimal.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileNachschubSearchResultDto
    {
        [DataMember]
        public PicklisteKey PicklisteKey { get; set; }

        [DataMember]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int AnzahlAuftrage { get; set; }

        [DataMember]
        public decimal ArtikelMenge { get; set; }

        [DataMember]
        public WarenlagerPlatzTyp WarenLagerPlatzType { get; set; }
    }
}
