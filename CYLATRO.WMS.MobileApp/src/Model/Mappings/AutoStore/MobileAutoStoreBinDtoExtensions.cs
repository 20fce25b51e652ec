using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileAutoStoreBinDto"/>.
    /// </summary>
    public static class MobileAutoStoreBinDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Model vom Typ <see cref="AutoStoreBin"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static AutoStoreBin Map(this MobileAutoStoreBinDto source)
        {
            // A missing warehouse place stays null. The bin ID and the mode are copied as they
            // are.
            var result = new AutoStoreBin()
            {
                BinId = source.BinId,
                WarenLagerPlatz = source.WarenLagerPlatz?.Map(),
                Mode = (global::CYLATRO.WMS.MobileApp.Model.AutoStore.AutoStoreBinMode)source.Mode
            };

            return result;
        }
    }
}
