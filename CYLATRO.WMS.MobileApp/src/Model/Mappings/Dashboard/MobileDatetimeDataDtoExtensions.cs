using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Dashboard
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileDatetimeDataDto"/>.
    /// </summary>
    public static class MobileDatetimeDataDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="DatetimeData"/>
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static DatetimeData Map(this MobileDatetimeDataDto source)
        {
            // The date and the item count are taken over unchanged. A null source throws a
            // NullReferenceException.
            var result = new DatetimeData()
            {
                Date = source.Date,
                NumberOfItems = source.NumberOfItems
            };

            return result;
        }
    }
}
