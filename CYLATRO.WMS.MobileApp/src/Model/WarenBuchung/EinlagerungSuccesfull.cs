/*
 * Reports one booked article of a put-away: its key, list position, article number, quantity,
 * piece count and over-quantity flag.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class EinlagerungSuccesfull
    {
        public int ArtikelKey { get; set; }
        public int ListIndex { get; set; }
        public string ArtikelNummer { get; set; }
        public decimal Menge { get; set; }
        public decimal Stueckzahl { get; set; }
        public bool IsUebermenge { get; set; }
    }
}
