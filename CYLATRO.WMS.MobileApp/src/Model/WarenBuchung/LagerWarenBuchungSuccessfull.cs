/*
 * Result of a warehouse-level booking: the warehouse key and whether a permanent inventory is
 * possible.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class LagerWarenBuchungSuccessfull
    {
        public int WarenLagerKey { get; set; }
        public bool PermanentInventurPossible { get; set; }
    }
}
