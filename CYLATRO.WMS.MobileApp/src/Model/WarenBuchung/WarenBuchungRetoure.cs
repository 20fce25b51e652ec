/*
 * Input for booking a return: article info with serial numbers, free-text comments, reason and
 * condition ids, and the Retoure and order ids.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungRetoure
    {
        public WarenBuchungArtikelInfoWithSeriennummer ArtikelInfo { get; set; }

        public string Kommentar { get; set; }

        public string ZustandKommentar { get; set; }

        public string GrundKommentar { get; set; }

        public int GrundId { get; set; }

        public int ArtikelZustandId { get; set; }

        public int RetoureId { get; set; }

        public int AuftragId { get; set; }
    }
}
