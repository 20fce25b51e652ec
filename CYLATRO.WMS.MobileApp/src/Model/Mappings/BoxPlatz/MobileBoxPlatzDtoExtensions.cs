using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBoxPlatzDto"/>.
    /// </summary>
    public static class MobileBoxPlatzDtoExtensions
    {
         /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatz"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatz Map(this MobileBoxPlatzDto source)
        {

            // Only the ID and the key are taken over. A missing BoxPlatzKey gives Key 0, which
            // callers must treat as "unknown box".
            var result = new CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatz
            {
                BoxPlatzId = source.BoxPlatzId,
                Key = source.BoxPlatzKey?.kBoxPlatz ?? 0
            };

            return result;
        }
    }
}
