using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileAutoStorePortStateDto"/>.
    /// </summary>
    public static class MobileAutoStorePortStateDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Model vom Typ <see cref="AutoStorePortState"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static AutoStorePortState Map(this MobileAutoStorePortStateDto source)
        {
            // A port without a bin gives Bin null. Mode is always copied.
            var result = new AutoStorePortState()
            {
                Bin = source.Bin?.Map(),
                Mode = (global::CYLATRO.WMS.MobileApp.Model.AutoStore.AutoStorePortMode)source.Mode
            };
            return result;
        }
    }
}
