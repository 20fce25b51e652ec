/*
 * Maps an app Artikel to MobileArtikelWithLagerbestandInfoDto. Only master data is assigned: the
 * flags, Faktor, Barcode, Name, Nummer and the key. Any other members of the DTO keep their
 * default values.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    /// <summary>
    /// Erweiterungsmethoden
    /// </summary>
    public static class ArtikelExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileArtikelWithLagerbestandInfoDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileArtikelWithLagerbestandInfoDto MapArtikelWithLagerbestandInfo(this CYLATRO.WMS.MobileApp.Model.Artikel.Artikel source)
        {
            // The parameter type is fully qualified because, inside the namespace
            // Mappings.Artikel, the simple name Artikel resolves to that namespace rather than to
            // the model class. The key is the only value that is converted.
            var result = new MobileArtikelWithLagerbestandInfoDto()
            {                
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

            // A new DTO is returned for every call, so results are never shared between calls.
            return result;
        }
    }
}
