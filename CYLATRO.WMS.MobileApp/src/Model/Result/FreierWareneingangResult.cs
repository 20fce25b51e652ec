/*
 * EinlagerungResult extended by the key and number of a LieferantenBestellung.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result
{
    public class FreierWareneingangResult : EinlagerungResult
    {
        public int LieferantenBestellungKey { get; set; }

        public string LieferantenBestellungNr { get; set; }
    }
}
