/*
 * Describes an article with its condition on a storage place: quantity, best-before date, batch,
 * and return position, number, reason and comments. It has no AssignValuesFromObject override, so
 * copying fills only the inherited fields.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelWithZustandAufWarenLagerPlatzItem : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public decimal MengeAktuell { get; set; }

        [DataMember]
        public DateTime Mhd { get; set; }

        [DataMember]
        public string ChargeNummer { get; set; }

        [DataMember]
        public MobileZustandDto ArtikelZustand { get; set; }

        [DataMember]
        public int RetourePosition { get; set; }

        [DataMember]
        public string RetoureNummer { get; set; }

        [DataMember]
        public string Grund { get; set; }

        [DataMember]
        public string GrundKommentar { get; set; }

        [DataMember]
        public string ZustandKommentar { get; set; }
    }
}
