/*
 * Carries an article's key and number plus two flags, child article and stock-active, and takes no
 * part in the AssignValuesFromObject copy chain.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelForZustandDto
    {
        [DataMember]
        public ArtikelKey ArtikelKey { get; set; }

        [DataMember]
        public string Nummer { get; set; }

        [DataMember]
        public bool IstKindArtikel { get; set; }

        [DataMember]
        public bool IstLagerAktiv { get; set; }
    }
}
