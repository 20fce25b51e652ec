using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBoxPlatzSearchResultDto"/>.
    /// </summary>
    public static class MobileBoxPlatzSearchResultDtoExtensions
    {
         /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="BoxPlatzSearchResult"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static BoxPlatzSearchResult Map(this MobileBoxPlatzSearchResultDto source)
        {

            // The warehouse place is copied as it is. A missing BoxPlatzKey gives Key 0.
            var result = new BoxPlatzSearchResult
            {
                WarenlagerPlatz = source.WarenlagerPlatz,
                BoxPlatzId = source.BoxPlatzId,
                Key = source.BoxPlatzKey?.kBoxPlatz ?? 0
            };

            return result;
        }
    }
}
