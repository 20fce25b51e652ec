using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Artikel
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="ArtikelDetail"/>.
    /// </summary>
    public static class ArtikelDetailExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileArtikelDetailDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileArtikelDetailDto Map(this ArtikelDetail source)
        {
            // Name, custom name and value are copied unchanged to the contract.
            var result = new MobileArtikelDetailDto()
            {
                Name = source.Name,
                CustomName = source.CustomName,
                Value = source.Value
            };

            return result;
        }
    }
}
