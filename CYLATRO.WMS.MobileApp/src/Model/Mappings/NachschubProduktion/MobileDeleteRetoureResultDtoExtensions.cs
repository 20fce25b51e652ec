/*
 * Converts the result of deleting a return into the app model: the booked-out quantity and the
 * plain key number.
 */
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.NachschubProduktion
{
    public static class MobileDeleteRetoureResultDtoExtensions
    {
        public static DeleteRetoureResult Map(this MobileDeleteRetoureResultDto source)
        {
            // A missing retoure key maps to 0 instead of failing.
            return new DeleteRetoureResult()
            {
                AusgebuchteMenge = source.AusgebuchteMenge,
                DeletedRetoureKey = source.DeletedRetoureKey?.kRmRetoure ?? 0
            };
        }
    }
}
