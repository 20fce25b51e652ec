/*
 * Pickliste result. Success stores the Pickliste and uses its ArtikelMenge as Menge. Failure
 * stores a CreatePicklisteError.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class PicklisteActionResult : ActionResult<Pickliste, CreatePicklisteError>
    {
        public PicklisteActionResult(Pickliste logInfo) : base(logInfo, logInfo.ArtikelMenge)
        {
        }
        
        public PicklisteActionResult(CreatePicklisteError errorCode) : base(errorCode)
        {
        }
    }
}
