/*
 * Carries one pick-list position: the storage slot and the article to pick, the amount, the Mhd
 * and Charge duties, the boxes and storage entries, the allowed and chosen Mhd/Charge
 * combinations, and an AutoStore bin.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobilePicklistenPosDto
    {
        [DataMember]
        public PicklistePosKey PicklistePosKey { get; set; }

        /// <summary>
        /// PickMenge is obsolete in favour of PickAnzahl, but both remain data members. They are
        /// separate values, and nothing here keeps them equal.
        /// </summary>
        [DataMember]
        [Obsolete("PickMenge is obsolete. Use PickAnzahl instead.")]
        public decimal PickMenge { get; set; }

        [DataMember]
        public decimal PickAnzahl { get; set; }

        [DataMember]
        public string WarenLagerPlatzName { get; set; }

        [DataMember]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        [DataMember]
        public MobileArtikelWithLagerbestandInfoDto Artikel { get; set; }

        [DataMember]
        public bool IsChargenPflicht { get; set; }

        [DataMember]
        public bool IsMhdPflicht { get; set; }

        [DataMember]
        public List<MobilePickBoxDto> BoxPlatz { get; set; }

        [DataMember]
        public List<MobileArtikelSpeicherMitFaktorDto> ArtikelSpeicherList { get; set; }

        [DataMember]
        public List<MobileMhdChargeCombinationDto> ValidMhdChargeCombinations { get; set; }

        /// <summary>
        /// The chosen combination is a separate object, not an index. Nothing here checks that it
        /// is one of ValidMhdChargeCombinations.
        /// </summary>
        [DataMember]
        public MobileMhdChargeCombinationDto SelectedMhdChargeCombination { get; set; }

        [DataMember]
        public MobileAutoStoreBinDto AutoStoreBin { get; set; }
    }
}
