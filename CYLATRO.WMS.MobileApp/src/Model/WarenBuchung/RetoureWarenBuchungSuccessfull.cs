/*
 * Extends the general booking result with the related return.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class RetoureWarenBuchungSuccessfull : WarenBuchungSuccessfull
    {
        public Auftrag.Retoure Retoure { get; set; }
    }
}
