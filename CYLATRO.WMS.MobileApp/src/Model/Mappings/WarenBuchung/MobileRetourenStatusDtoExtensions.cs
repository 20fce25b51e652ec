/*
 * Turns a return status transfer object into the app's RetourenStatus model, taking the key number
 * and the name; a missing StatusKey gives Key 0.
 */
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Retoure;
using Target = CYLATRO.WMS.MobileApp.Model.Retoure.RetourenStatus;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileRetourenStatusDtoExtensions
    {
        public static Target Map(this MobileRetourenStatusDto source)
        {
            return new Target
            {
                Key = source.StatusKey?.kRMStatus ?? 0,
                Name = source.Name
            };
        }
    }
}
