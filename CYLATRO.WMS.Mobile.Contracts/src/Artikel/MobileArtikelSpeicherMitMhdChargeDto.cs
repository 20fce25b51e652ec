/*
 * Carries an article's key, number and factor together with its batch, best-before and
 * partial-quantity flags and its serial number type.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelSpeicherMitMhdChargeDto
    {
        [DataMember]
        public ArtikelKey ArtikelKey { get; set; }

        [DataMember]
        public string Nummer { get; set; }

        [DataMember]
        public bool IsChargeArtikel { get; set; }

        [DataMember]
        public bool IsMhdArtikel { get; set; }

        [DataMember]
        public bool IsTeilmengenArtikel { get; set; }

        /// <summary>
        /// Unlike in MobileArtikelWithLagerbestandInfoDto, this property is not nullable.
        /// </summary>
        [DataMember]
        public SerialNumberType SerialNumberType { get; set; }

        [DataMember]
        public decimal Faktor { get; set; }
    }
}
