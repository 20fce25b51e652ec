/*
 * Describes a stored article: current and total quantity, piece count, the name and key of its
 * storage place, and the name of the warehouse it was stored in. AssignValuesFromObject adds these
 * to the inherited stock-info copy.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelWarehousedDto : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public decimal MengeAktuell { get; set; }

        [DataMember]
        public string LagerPlatzName { get; set; }

        [DataMember]
        public decimal MengeGesammt { get; set; }

        [DataMember]
        public decimal Stueckzahl { get; set; }

        [DataMember]
        public string EingelagertesWarenLagerName { get; set; }

        [DataMember]
        public WarenLagerPlatzKey LagerPlatzKey { get; set; }

        /// <summary>
        /// Each assignment sets an independent property, so their order carries no meaning; a
        /// source that is not a MobileArtikelWarehousedDto leaves all six values unchanged.
        /// </summary>
        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            if (mobileArtikelDto is MobileArtikelWarehousedDto mobileArtikelWarehousedDto)
            {
                MengeAktuell = mobileArtikelWarehousedDto.MengeAktuell;
                LagerPlatzName = mobileArtikelWarehousedDto.LagerPlatzName;
                LagerPlatzKey = mobileArtikelWarehousedDto.LagerPlatzKey;
                MengeGesammt = mobileArtikelWarehousedDto.MengeGesammt;
                Stueckzahl = mobileArtikelWarehousedDto.Stueckzahl;
                EingelagertesWarenLagerName = mobileArtikelWarehousedDto.EingelagertesWarenLagerName;
            }
        }
    }
}
