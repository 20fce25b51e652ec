/*
 * Carries one article line of a stock count: counted and target quantity, best-before date, batch,
 * subset number, values and dimensions, entered serial numbers, an error resource and text, and
 * whether the item is counted. AssignValuesFromObject copies all of these after the stock-info
 * fields.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelInventurDto : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public decimal MengeAktuell { get; set; }

        [DataMember]
        public decimal MengeSoll { get; set; }

        [DataMember]
        public DateTime Mhd { get; set; }

        [DataMember]
        public string ChargeNummer { get; set; }

        [DataMember]
        public string SubsetNumber { get; set; }

        /// <summary>
        /// Each entry pairs a dimension key with a value and the unit that value was measured in.
        /// </summary>
        [DataMember]
        public List<MobileArtikelSubsetValueDto> SubsetValues { get; set; }

        [DataMember]
        public string SubsetDimensionen { get; set; }

        [DataMember]
        public List<MobileEnteredSeriennummerDto> SerialNumbers { get; set; }

        [DataMember]
        public string ErrorRessource { get; set; }

        [DataMember]
        public string ErrorText { get; set; }

        [DataMember]
        public bool InvGezaehlt { get; set; }

        /// <summary>
        /// The lists are assigned by reference, so SubsetValues and SerialNumbers end up shared
        /// between source and target, and editing a list through one object changes the other. A
        /// source whose Mhd was never set passes on default(DateTime).
        /// </summary>
        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            if (mobileArtikelDto is MobileArtikelInventurDto mobileArtikelInventurDto)
            {
                MengeAktuell = mobileArtikelInventurDto.MengeAktuell;
                MengeSoll = mobileArtikelInventurDto.MengeSoll;
                Mhd = mobileArtikelInventurDto.Mhd;
                ChargeNummer = mobileArtikelInventurDto.ChargeNummer;
                SubsetDimensionen = mobileArtikelInventurDto.SubsetDimensionen;
                SubsetNumber = mobileArtikelInventurDto.SubsetNumber;
                SubsetValues = mobileArtikelInventurDto.SubsetValues;
                SerialNumbers = mobileArtikelInventurDto.SerialNumbers;
                ErrorRessource = mobileArtikelInventurDto.ErrorRessource;
                ErrorText = mobileArtikelInventurDto.ErrorText;
                InvGezaehlt = mobileArtikelInventurDto.InvGezaehlt;
            }
        }
    }
}
