/*
 * Pairs an article number with a decimal factor and an integer type id; it has no key and no copy
 * logic.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelSpeicherMitFaktorDto
    {
        [DataMember]
        public string Nummer { get; set; }

        [DataMember]
        public decimal Faktor { get; set; }

        [DataMember]
        public int TypeId { get; set; }
    }
}
