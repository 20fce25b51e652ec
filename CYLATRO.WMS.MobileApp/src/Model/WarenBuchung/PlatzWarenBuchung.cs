/*
 * Request data for a booking on a storage place: a comment and AutoStore booking data.
 */
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class PlatzWarenBuchung
    {
        public string Kommentar { get; set; }
        public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }
    }
}
