using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="AutoStoreRequestBinOptions"/>.
    /// </summary>
    public static class AutoStoreRequestBinOptionsExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileAutoStoreRequestBinOptionsDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileAutoStoreRequestBinOptionsDto Map(this AutoStoreRequestBinOptions source)
        {
            // Both options are copied unchanged for the server's bin request.
            var result = new MobileAutoStoreRequestBinOptionsDto
            {
                CloseCurrentBin = source.CloseCurrentBin,
                Purpose = (global::CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore.MobileAutoStoreRequestBinPurpose)source.Purpose
            };

            return result;
        }
    }
}
