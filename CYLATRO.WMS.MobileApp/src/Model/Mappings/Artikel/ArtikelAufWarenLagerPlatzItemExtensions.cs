/*
 * Turns an app-side item (an article on a storage place) into the mobile contract object by
 * copying each field one to one. The only conversion is the key: the plain Key is wrapped in a new
 * ArtikelKey. The method holds no state and does not check source, so a null source throws a
 * NullReferenceException on the first property read.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="ArtikelAufWarenLagerPlatzItem"/>.
    /// </summary>
    public static class ArtikelAufWarenLagerPlatzItemExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileArtikelAufWarenLagerPlatzItem"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileArtikelAufWarenLagerPlatzItem Map(this ArtikelAufWarenLagerPlatzItem source)
        {
            // Current and picklist values for both Menge and Stueckzahl are copied as they are.
            // Faktor is passed along but not applied, so no quantity is rounded or converted here.
            var result = new MobileArtikelAufWarenLagerPlatzItem()
            {
                MengeAktuell = source.MengeAktuell,
                MengeAufPickliste = source.MengeAufPickliste,
                StueckzahlAktuell = source.StueckzahlAktuell,
                StueckzahlAufPickliste = source.StueckzahlAufPickliste,
                Mhd = source.Mhd,
                ChargeNummer = source.ChargeNummer,
                IsChargeArtikel = source.IsChargeArtikel,
                IsMhdArtikel = source.IsMhdArtikel,
                Aktiv = source.Aktiv,
                Faktor = source.Faktor,
                IsTeilbar = source.IsTeilbar,
                IsLagerArtikel = source.IsLagerArtikel,
                IsSeriennummerverfolgung = source.IsSeriennummerverfolgung,
                Barcode = source.Barcode,
                Name = source.Name,
                Nummer = source.Nummer,
                ArtikelKey = new ArtikelKey(source.Key)
            };
              
            // Each call builds a new DTO, so changing the result does not touch source.
            return result;
        }
    }
}
