using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Dashboard
{
    /// <summary>
    /// Erweiterungsmethoden für die Klasse <see cref="MobileDatetimeDataPreviewDto"/>.
    /// </summary>
    public static class MobileDatetimeDataPreviewDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="DatetimeDataPreview"/>
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static DatetimeDataPreview Map(this MobileDatetimeDataPreviewDto source)
        {
            // This is a plain copy of the date and the title. Title may be null if the server
            // sends none.
            var result = new DatetimeDataPreview()
            {
                Date = source.Date,
                Title = source.Title
            };

            return result;
        }
    }
}
