/*
 * Result of a collective booking whose success depends on per-article input errors. Those errors
 * are kept here and also copied as ArtikelError entries onto the EinlagerungResult.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Result.ActionResults
{
    public class SammelBuchungActionResult : ActionResult<EinlagerungResult, InputErrorCode>
    {
        public SammelBuchungActionResult(EinlagerungResult logInfo, List<ArtikelErrorActionResult> fehlerBeiArtikelEingabe) : base(logInfo, logInfo.ErfolgreichGebuchteMenge)
        {
            // Replaces the base's true: a null or empty list means success, and any entry means
            // failure.
            IsSuccessful = fehlerBeiArtikelEingabe == null || !fehlerBeiArtikelEingabe.Any();

            FehlerBeiArtikelEingabe = fehlerBeiArtikelEingabe;
            // A null list leaves the EinlagerungResult error list null.
            ReturnObjekt.FehlerBeiArtikelEingabe = fehlerBeiArtikelEingabe?.Select(a => a.ReturnObjekt).ToList();
        }
        
        public SammelBuchungActionResult(InputErrorCode errorCode) : base(errorCode)
        {
        }
        
        public List<ArtikelErrorActionResult> FehlerBeiArtikelEingabe { get; set;  }
    }
}
