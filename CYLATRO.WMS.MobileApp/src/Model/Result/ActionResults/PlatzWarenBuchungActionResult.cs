/*
 * Place booking result. Success wraps PlatzWarenBuchungSuccessfull with the quantity the caller
 * passes in. Failure holds only an InputErrorCode.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class PlatzWarenBuchungActionResult : ActionResult<PlatzWarenBuchungSuccessfull, InputErrorCode>
    {
        public PlatzWarenBuchungActionResult(PlatzWarenBuchungSuccessfull logInfo, decimal menge) : base(logInfo, menge)
        {
        }

        public PlatzWarenBuchungActionResult(InputErrorCode errorCode) : base(errorCode)
        {
        }
    }
}
