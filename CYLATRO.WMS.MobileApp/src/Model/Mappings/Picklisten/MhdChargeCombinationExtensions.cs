/*
 * Converts between stock-on-location items and the batch and best-before records used for pick
 * lists, in both directions. The forward map merges piece count and quantity into one available
 * amount through MengenUtils.GetAnzahl. The reverse map takes only the Key from the article.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MhdChargeCombinationExtensions
    {
        /// <summary>
        /// IsTeilmengenArtikel becomes IsCutNeeded. A null source throws NullReferenceException on
        /// the first member read.
        /// </summary>
        public static MhdChargeForPickliste Map(this ArtikelAufWarenLagerPlatzItem source)
        {
            return new MhdChargeForPickliste
            {
                AnzahlVerfuegbar = MengenUtils.GetAnzahl(source.StueckzahlAktuell, source.MengeAktuell),
                Mhd = source.Mhd,
                Charge = source.ChargeNummer,
                SubsetDimension = source.Dimensionen,
                SubsetNumber = source.SubsetNumber,
                IsCutNeeded = source.IsTeilmengenArtikel
            };
        }

        /// <summary>
        /// AnzahlVerfuegbar goes back into StueckzahlAktuell only, and properties not listed keep
        /// their defaults.
        /// </summary>
        public static ArtikelAufWarenLagerPlatzItem Map(this MhdCharge source, Model.Artikel.Artikel artikel)
        {
            return new ArtikelAufWarenLagerPlatzItem
            {
                Key = artikel.Key,
                StueckzahlAktuell = source.AnzahlVerfuegbar,
                Mhd = source.Mhd,
                ChargeNummer = source.Charge,
                Dimensionen = source.SubsetDimension,
                SubsetNumber = source.SubsetNumber
            };
        }
    }
}
