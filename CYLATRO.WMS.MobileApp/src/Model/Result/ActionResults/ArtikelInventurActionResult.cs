/*
 * Inventory result for one article. On success, Menge is taken from MengeAktuell. On failure, the
 * inventory object is kept beside the error code.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class ArtikelInventurActionResult : ActionResult<ArtikelInventur, InputErrorCode>
    {
        public ArtikelInventurActionResult(ArtikelInventur logInfo) : base(logInfo, logInfo.MengeAktuell)
        {
        }
        
        public ArtikelInventurActionResult(ArtikelInventur logInfo, InputErrorCode errorCode) : base(errorCode)
        {
            ReturnObjekt = logInfo;
        }
    }
}
