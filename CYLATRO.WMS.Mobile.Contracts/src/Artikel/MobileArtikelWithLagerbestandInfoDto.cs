/*
 * Adds stock-handling traits to the condition-carrying article: batch, best-before, partial and
 * subset flags, factor, activity, serial number type, condition detail and colour. Several article
 * types derive from it, and those that override AssignValuesFromObject call this version first.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelWithLagerbestandInfoDto : MobileArtikelWithZustandDto
    {
        [DataMember]
        public bool IsChargeArtikel { get; set; }

        [DataMember]
        public bool IsMhdArtikel { get; set; }

        public bool Aktiv { get; set; }

        [DataMember]
        public decimal Faktor { get; set; }

        [DataMember]
        public bool IsTeilbar { get; set; }

        /// <summary>
        /// Because it is nullable, null stays distinct from every serial number type value and is
        /// copied through as null.
        /// </summary>
        [DataMember]
        public SerialNumberType? SerialNumberType { get; set; }

        /// <summary>
        /// Both obsolete flags are still serialized and still copied below; reading or setting them
        /// elsewhere raises a compiler warning, because the attribute's error flag is false.
        /// </summary>
        [DataMember, System.Obsolete("Use Seriennummernstatus instead.", false)]
        public bool IsLagerArtikel { get; set; }

        [DataMember, System.Obsolete("Use Seriennummernstatus instead.", false)]
        public bool IsSeriennummerverfolgung { get; set; }

        [DataMember]
        public bool IsTeilmengenArtikel { get; set; }

        [DataMember]
        public string ZustandDetail { get; set; }

        [DataMember]
        public string Color { get; set; }

        /// <summary>
        /// Runs the copy of MobileArtikelWithZustandDto first, so Zustand and the base article
        /// fields are set before these eleven values are copied from a matching source.
        /// </summary>
        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            if (mobileArtikelDto is MobileArtikelWithLagerbestandInfoDto mobileArtikelWithLagerbestandInfoDto)
            {
                IsChargeArtikel = mobileArtikelWithLagerbestandInfoDto.IsChargeArtikel;
                IsMhdArtikel = mobileArtikelWithLagerbestandInfoDto.IsMhdArtikel;
                Aktiv = mobileArtikelWithLagerbestandInfoDto.Aktiv;
                Faktor = mobileArtikelWithLagerbestandInfoDto.Faktor;
                IsTeilbar = mobileArtikelWithLagerbestandInfoDto.IsTeilbar;
                SerialNumberType = mobileArtikelWithLagerbestandInfoDto.SerialNumberType;
                IsLagerArtikel = mobileArtikelWithLagerbestandInfoDto.IsLagerArtikel;
                IsSeriennummerverfolgung = mobileArtikelWithLagerbestandInfoDto.IsSeriennummerverfolgung;
                IsTeilmengenArtikel = mobileArtikelWithLagerbestandInfoDto.IsTeilmengenArtikel;
                ZustandDetail = mobileArtikelWithLagerbestandInfoDto.ZustandDetail;
                Color = mobileArtikelWithLagerbestandInfoDto.Color;
            }
        }
    }
}
