using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileBoxPlatzUmlagernDto"/>.
    /// </summary>
    public static class BoxPlatzUmlagernExtensions
    {
         /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="BoxPlatzUmlagern"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static BoxPlatzUmlagern Map(this MobileBoxPlatzUmlagernDto source)
        {

            // A missing source or target box stays null. A missing target place becomes key 0, so
            // 0 here means "no target place" and must not be used as a real key.
            var result = new BoxPlatzUmlagern
            {
                QuellBox = source.QuellBox?.Map(),
                ZielBox = source.ZielBox?.Map(),
                ZielBoxPlatz = source.ZielBoxPlatz?.kWarenLagerPlatz ?? 0
            };

            return result;
        }
    }
}
