/*
 * Result of swapping box places. Success wraps a BoxenTauschenResult with Menge fixed at 0, and
 * failure carries only an InputErrorCode.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public sealed class BoxenTauschenActionResult : ActionResult<BoxenTauschenResult, InputErrorCode>
    {
        public BoxenTauschenActionResult(BoxenTauschenResult logInfo) : base(logInfo, 0)
        {
        }

        public BoxenTauschenActionResult(InputErrorCode errorCode) : base(errorCode)
        {
        }
    }
}
