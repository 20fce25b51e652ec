/*
 * Converts dashboard category counts from the contract into the app's CategoryData. Three
 * overloads handle box place status, picking cart status and picklist status, and the compiler
 * picks one by the generic argument of source. Each overload casts the category enum by numeric
 * value and copies Value unchanged. A contract value with no matching app member still produces an
 * enum holding that number.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;
namespace CYLATRO.WMS.MobileApp.Model.Mappings.Dashboard
{
    /// <summary>
    ///Erweiterungsmethoden für die Klasse <see cref="MobileCategoryDataDto"/>.
    /// </summary>
    public static class MobileCategoryDataDtoExtensions
    {
        /// <summary>
        /// Mappt das source Objekt zum ViewModel vom Typ <see cref="CategoryData"/>
        /// </summary>
        /// <param name="source">Das zu mappende Objekt.</param>
        /// <returns>Gemapptes Objekt.</returns>
        public static CategoryData<BoxPlatzStatus> Map(this MobileCategoryDataDto<MobileBoxPlatzAllInfoDto.BoxPlatzStatus> source)
        {
            // Casts BoxPlatzStatus by its number; for example, contract value 2 becomes the app
            // member whose value is 2.
            var result = new CategoryData<BoxPlatzStatus>
            {
                CategorieType = (global::CYLATRO.WMS.MobileApp.Model.BoxPlatz.BoxPlatzStatus)source.CategorieType,
                Value = source.Value
            };

            return result;
        }

        /// <summary>
        /// Same pattern for picking cart status; only the enum types differ.
        /// </summary>
        public static CategoryData<KommissionierwagenStatus> Map(this MobileCategoryDataDto<MobileKommissionierwagenStatus> source)
        {
            var result = new CategoryData<KommissionierwagenStatus>
            {
                CategorieType = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.KommissionierwagenStatus)source.CategorieType,
                Value = source.Value
            };

            return result;
        }
        /// <summary>
        /// Picklist status overload. The model type is fully qualified because no using directive
        /// brings in the Picklisten namespace.
        /// </summary>
        public static CategoryData<CYLATRO.WMS.MobileApp.Model.Picklisten.PicklistenStatus> Map(this MobileCategoryDataDto<MobilePicklistenStatus> source)
        {
            var result = new CategoryData<CYLATRO.WMS.MobileApp.Model.Picklisten.PicklistenStatus>
            {
                CategorieType = (global::CYLATRO.WMS.MobileApp.Model.Picklisten.PicklistenStatus)source.CategorieType,
                Value = source.Value
            };

            // Like the other overloads, it returns a new CategoryData that shares nothing with
            // source.
            return result;
        }
    }
}
