/*
 * Failure result that still carries the ArtikelError object. The object is set after the base
 * constructor has stored the error code.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class ArtikelErrorActionResult : ActionResult<ArtikelError, InputErrorCode>
    {
        public ArtikelErrorActionResult(ArtikelError logInfo, InputErrorCode errorCode) : base(errorCode)
        {
            ReturnObjekt = logInfo;
        }
    }
}
