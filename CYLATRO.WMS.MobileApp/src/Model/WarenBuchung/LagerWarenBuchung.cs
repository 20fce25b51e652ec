/*
 * Request data for a warehouse-level booking: a comment and the booking mode.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class LagerWarenBuchung
    {
        public string Kommentar { get; set; }
        public LagerWarenBuchungMode Mode { get; set; }
    }
}
