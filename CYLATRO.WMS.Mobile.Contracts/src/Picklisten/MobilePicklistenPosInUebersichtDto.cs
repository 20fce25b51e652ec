/*
 * Holds a lighter position row for an overview: PickMenge, the slot name, the article number and a
 * bare int Status.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobilePicklistenPosInUebersichtDto
    {
        [DataMember]
        public decimal PickMenge { get; set; }

        [DataMember]
        public string WarenLagerPlatzName { get; set; }

        [DataMember]
        public string ArtikelNummer { get; set; }

        [DataMember]
        public int Status { get; set; }
    }
}
