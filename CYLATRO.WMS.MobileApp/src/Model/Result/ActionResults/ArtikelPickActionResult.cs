/*
 * Pick outcome that adds PickErrorCode. Failures created with only an InputErrorCode get
 * PickErrorCode -1, and successes leave it at 0.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public sealed class ArtikelPickActionResult : WarenBuchungActionResult
    {
        public ArtikelPickActionResult(WarenBuchungSuccessfull logInfo, decimal menge) : base(logInfo, menge)
        {
        }

        public ArtikelPickActionResult(InputErrorCode errorCode) : this(errorCode, -1)
        {
        }

        public ArtikelPickActionResult(InputErrorCode errorCode, int pickErrorCode) : base(errorCode) { PickErrorCode = pickErrorCode; }
        
        public int PickErrorCode { get; }
    }
}
