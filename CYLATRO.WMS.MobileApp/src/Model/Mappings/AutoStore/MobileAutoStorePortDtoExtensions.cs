using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileAutoStorePortDto"/>.
    /// </summary>
    public static class MobileAutoStorePortDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Model vom Typ <see cref="AutoStorePort"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static AutoStorePort Map(this MobileAutoStorePortDto source)
        {
            // The port's warehouse place is mapped only when it is present, otherwise it stays
            // null.
            var result = new AutoStorePort()
            {
                PortId = source.PortId,
                WarenLagerPlatz = source.WarenLagerPlatz?.Map()
            };

            return result;
        }
    }
}
