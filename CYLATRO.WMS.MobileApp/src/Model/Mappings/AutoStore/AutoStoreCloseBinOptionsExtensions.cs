using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="AutoStoreCloseBinOptions"/>.
    /// </summary>
    public static class AutoStoreCloseBinOptionsExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileAutoStoreCloseBinOptionsDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileAutoStoreCloseBinOptionsDto Map(this AutoStoreCloseBinOptions source)
        {
            // Missing content stays null in the contract instead of being sent as an empty object.
            var result = new MobileAutoStoreCloseBinOptionsDto
            {
                Content = source.Content?.Map(),
            };

            return result;
        }
    }
}
