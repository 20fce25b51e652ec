/*
 * Generic outcome of an action. One constructor records success with a returned object and a
 * quantity; the other records failure with only an error code.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class ActionResult<TLogType, TErrorCodeType>
    {
        public ActionResult(TLogType logInfo, decimal menge)
        {
            ReturnObjekt = logInfo;
            IsSuccessful = true;
            Menge = menge;
        }

        public ActionResult(TErrorCodeType errorCode)
        {
            Error = errorCode;
            IsSuccessful = false;
        }

        /// <summary>
        /// The protected setter lets subclasses attach an object to failure results as well.
        /// </summary>
        public TLogType ReturnObjekt { get; protected set; }
        public TErrorCodeType Error { get; }

        public bool IsSuccessful { get; protected set; }
        public decimal Menge { get; }
    }
}
