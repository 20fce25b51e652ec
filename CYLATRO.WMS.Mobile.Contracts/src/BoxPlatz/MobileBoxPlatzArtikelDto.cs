/*
 * Adds to the base box-slot data the order text and two quantity pairs: target and actual for the
 * whole box, and target and actual for one article within it.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz
{
    public class MobileBoxPlatzArtikelDto : MobileBoxPlatzDto
    {
        [DataMember]
        public string Bestellung { get; set; }

        [DataMember]
        public decimal SollMengeInBox { get; set; }

        [DataMember]
        public decimal IstMengeInBox { get; set; }

        [DataMember]
        public decimal IstMengeInBoxArtikel { get; set; }

        [DataMember]
        public decimal SollMengeInBoxArtikel { get; set; }
    }
}
