/*
 * Base booking result. Success wraps WarenBuchungSuccessfull with a quantity the caller passes in,
 * and failure holds an InputErrorCode. ArtikelPickActionResult extends it.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class WarenBuchungActionResult : ActionResult<WarenBuchungSuccessfull, InputErrorCode>
    {
        public WarenBuchungActionResult(WarenBuchungSuccessfull logInfo, decimal menge) : base(logInfo, menge)
        {
        }

        public WarenBuchungActionResult(InputErrorCode errorCode) : base(errorCode)
        {
        }
    }
}
