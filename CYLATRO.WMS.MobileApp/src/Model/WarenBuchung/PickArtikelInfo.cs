/*
 * Describes one picked article for a pick list position, extending the article booking info with
 * the box place, handling choices for short and missing quantities, candidate storage places,
 * subset inputs, AutoStore booking data and the article number.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class PickArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey
    {
        /// <summary>
        /// Only the position key is set; all other fields keep their defaults.
        /// </summary>
        public PickArtikelInfo(int picklistePosKey)
        {
            PicklistePosKey = picklistePosKey;
        }

        /// <summary>
        /// Copies key, charge, Mhd, piece count and subset fields from artikelInfo; the list,
        /// handling and AutoStore properties stay null or default until assigned.
        /// </summary>
        public PickArtikelInfo(int picklistePosKey, WarenBuchungArtikelInfoWithArtikelKey artikelInfo, string artikelNummer)
        {
            PicklistePosKey = picklistePosKey;
            Key = artikelInfo.Key;
            Charge = artikelInfo.Charge;
            Mhd = artikelInfo.Mhd;
            Stueckzahl = artikelInfo.Stueckzahl;
            SubsetNumber = artikelInfo.SubsetNumber;
            SubsetDimensionen = artikelInfo.SubsetDimensionen;
            ArtikelNummer = artikelNummer;
        }

        public int PicklistePosKey { get; set; }
        public int BoxPlatzKey { get; set; }
        public PickArtikelMindermengenHandling MindermengenHandling { get; set; }
        public PickArtikelFehlmengenHandling FehlmengenHandling { get; set; }
        public List<WarenLagerPlatz.WarenLagerPlatz> WarenLagerPlatzList { get; set; }
        public List<SubsetPickInput> SubsetValues { get; set; }
        public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }
        public string ArtikelNummer { get; set; }
    }
}
