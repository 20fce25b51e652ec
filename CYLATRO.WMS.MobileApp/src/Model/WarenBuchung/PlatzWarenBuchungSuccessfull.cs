/*
 * Result of a storage place booking: the place key, quantity and piece count, and whether a
 * permanent inventory is possible.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class PlatzWarenBuchungSuccessfull
    {
        public int WarenLagerPlatzKey { get; set; }
        public decimal Menge { get; set; }
        public decimal Stueckzahl { get; set; }
        public bool PermanentInventurPossible { get; set; }
    }
}
