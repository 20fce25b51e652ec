/*
 * Describes an article on a storage place: current and pick-list quantities, piece counts,
 * best-before date, batch, subset number and dimensions. It sits between
 * MobileArtikelWithLagerbestandInfoDto and MobileArtikelAufNachschubliste in the copy chain, and
 * each level copies its own fields after its base.
 */
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelAufWarenLagerPlatzItem : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public decimal MengeAktuell { get; set; }

        [DataMember]
        public decimal MengeAufPickliste { get; set; }

        [DataMember]
        public decimal StueckzahlAktuell { get; set; }

        [DataMember]
        public decimal StueckzahlAufPickliste { get; set; }

        [DataMember]
        public DateTime Mhd { get; set; }

        [DataMember]
        public string ChargeNummer { get; set; }

        [DataMember]
        public string SubsetNumber { get; set; }

        [DataMember]
        public string Dimensionen { get; set; }

        /// <summary>
        /// Example: with a MobileArtikelWithLagerbestandInfoDto as source, the base levels copy
        /// their fields and the type check fails, so MengeAktuell, Mhd and the rest keep their
        /// earlier values rather than being reset.
        /// </summary>
        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            if (mobileArtikelDto is MobileArtikelAufWarenLagerPlatzItem item)
            {
                MengeAktuell = item.MengeAktuell;
                MengeAufPickliste = item.MengeAufPickliste;
                StueckzahlAktuell = item.StueckzahlAktuell;
                StueckzahlAufPickliste = item.StueckzahlAufPickliste;
                Mhd = item.Mhd;
                ChargeNummer = item.ChargeNummer;
                SubsetNumber = item.SubsetNumber;
                Dimensionen = item.Dimensionen;
            }
        }
    }
}
