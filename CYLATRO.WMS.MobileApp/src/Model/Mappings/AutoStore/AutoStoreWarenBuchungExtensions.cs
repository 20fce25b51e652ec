using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="AutoStoreWarenBuchung"/>.
    /// </summary>
    public static class AutoStoreWarenBuchungExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileAutoStoreWarenBuchungDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileAutoStoreWarenBuchungDto Map(this AutoStoreWarenBuchung source)
        {
            // Close and next-bin options that were not set stay null. The port and bin IDs are
            // passed through without being checked.
            var result = new MobileAutoStoreWarenBuchungDto
            {
                PortId = source.PortId,
                BinId = source.BinId,
                CloseBinOptions = source.CloseBinOptions?.Map(),
                NextBinOptions = source.NextBinOptions?.Map(),
            };

            return result;
        }
    }
}
