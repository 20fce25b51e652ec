/*
 * Request data for booking a single article with serial number info, plus a comment.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class SingleWarenBuchung
    {
        public WarenBuchungArtikelInfoWithSeriennummer ArtikelInfo { get; set; }
        public string Kommentar { get; set; }
    }
}
