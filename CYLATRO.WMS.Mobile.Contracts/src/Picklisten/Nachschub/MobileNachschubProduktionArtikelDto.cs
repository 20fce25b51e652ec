/*
 * Extends an article with stock info by the data of one Nachschub Produktion position: position
 * and slot keys, Pickwagen and target-slot amounts, Mhd, Charge and subset details, one target
 * area, and storage entries. AssignValuesFromObject copies the base part first, then these fields
 * when the source has this same type.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileNachschubProduktionArtikelDto : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public CYLATRO.WMS.Mobile.Contracts.Keys.PicklistePosKey PositionKey { get; set; }
        [DataMember]
        public CYLATRO.WMS.Mobile.Contracts.Keys.WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }
        [DataMember]
        public decimal AnzahlPickwagen { get; set; }
        [DataMember]
        public decimal AnzahlZielplatz { get; set; }
        /// <summary>
        /// Mhd is a non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember]
        public System.DateTime Mhd { get; set; }
        [DataMember]
        public string ChargeNummer { get; set; }
        [DataMember]
        public string SubsetNumber { get; set; }
        [DataMember]
        public string SubsetDimension { get; set; }
        [DataMember]
        public MobileNachschubZielbereichDto Zielbereich { get; set; }
        [DataMember]
        public List<MobileArtikelSpeicherMitFaktorDto> ArtikelSpeicherList { get; set; }

        public override void AssignValuesFromObject(MobileArtikelDto other)
        {
            // The base copy runs for any MobileArtikelDto, so the inherited fields update even
            // when the type test below fails.
            base.AssignValuesFromObject(other);

            // For a source of any other type, the fields below keep their old values and are not
            // cleared.
            if (other is MobileNachschubProduktionArtikelDto nachschubProduktionArtikelDto)
            {
                this.PositionKey = nachschubProduktionArtikelDto.PositionKey;
                this.WarenLagerPlatzKey = nachschubProduktionArtikelDto.WarenLagerPlatzKey;
                this.AnzahlPickwagen = nachschubProduktionArtikelDto.AnzahlPickwagen;
                this.AnzahlZielplatz = nachschubProduktionArtikelDto.AnzahlZielplatz;
                this.Mhd = nachschubProduktionArtikelDto.Mhd;
                this.ChargeNummer = nachschubProduktionArtikelDto.ChargeNummer;
                this.SubsetNumber = nachschubProduktionArtikelDto.SubsetNumber;
                this.SubsetDimension = nachschubProduktionArtikelDto.SubsetDimension;
                // Zielbereich and ArtikelSpeicherList are assigned by reference. Both objects then
                // share the same instances, so changing them through one object changes both.
                this.Zielbereich = nachschubProduktionArtikelDto.Zielbereich;
                this.ArtikelSpeicherList = nachschubProduktionArtikelDto.ArtikelSpeicherList;
            }
        }
    }
}
