using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="ArtikelSpeicherMitMhdCharge"/>.
    /// </summary>
    public static class ArtikelSpeicherMitMhdChargeExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileArtikelSpeicherMitMhdChargeDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileArtikelSpeicherMitMhdChargeDto Map(this ArtikelSpeicherMitMhdCharge source)
        {
            // Only the number, the batch and best-before flags and the factor are sent. The server
            // identifies the article by Nummer alone.
            var result = new MobileArtikelSpeicherMitMhdChargeDto()
            {
                Nummer = source.Nummer,
                IsChargeArtikel = source.IsChargeArtikel,
                IsMhdArtikel = source.IsMhdArtikel,
                IsTeilmengenArtikel = source.IsTeilmengenArtikel,
                Faktor = source.Faktor
            };

            return result;
        }
    }
}
