/*
 * Builds the app's return booking result by reusing the general booking-result mapping and then
 * adding the mapped Retoure.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.RetoureWarenBuchungSuccessfull;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileRetoureWarenBuchungSuccessfullDtoExtensions
    {
        public static Target Map(this MobileRetoureWarenBuchungSuccessfullDto source)
        {
            // Called by class name so the base overload is chosen; source.Map() would bind to this
            // method again.
            var baseModel = MobileWarenBuchungSuccessfullDtoExtensions.Map(source);
            var target = new Target();
            target.AssignValuesFrom(baseModel);
            // A null Retoure in the response leaves target.Retoure null.
            target.Retoure = source.Retoure?.Map();
            return target;
        }
    }
}
