using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Dashboard
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileDatetimeDataListDto"/>.
    /// </summary>
    public static class MobileDatetimeDataListDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="DatetimeDataList"/>
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static DatetimeDataList Map(this MobileDatetimeDataListDto source)
        {
            // A missing DatetimeData list stays null rather than becoming an empty list. Each
            // element is mapped in order, so a list of three entries gives three entries.
            var result = new DatetimeDataList()
            {
                DatetimeData = source.DatetimeData?.Select(item => item.Map()).ToList(),
                NumberOfItems = source.NumberOfItems
            };

            return result;
        }
    }
}
