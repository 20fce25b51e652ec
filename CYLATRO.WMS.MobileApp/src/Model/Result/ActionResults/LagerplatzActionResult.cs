/*
 * Result that carries a WarenLagerPlatz on success, with Menge fixed at 0, or only an
 * InputErrorCode on failure.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class LagerplatzActionResult : ActionResult<WarenLagerPlatz.WarenLagerPlatz, InputErrorCode>
    {
        public LagerplatzActionResult(WarenLagerPlatz.WarenLagerPlatz mobileWarenLagerPlatzDto) : base(
            mobileWarenLagerPlatzDto, 0)
        {
        }

        public LagerplatzActionResult(InputErrorCode errorCode) : base(errorCode)
        {
        }
    }
}
