using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="AutoStoreBinContent"/>.
    /// </summary>
    public static class AutoStoreBinContentExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum Mobile Kontrakt vom Typ <see cref="MobileAutoStoreBinContentDto"/>.
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static MobileAutoStoreBinContentDto Map(this AutoStoreBinContent source)
        {
            // This maps from the app to the contract. Only Capacity is transferred, and every
            // other contract field keeps its default.
            var result = new MobileAutoStoreBinContentDto
            {
                Capacity = source.Capacity,
            };

            return result;
        }
    }
}
