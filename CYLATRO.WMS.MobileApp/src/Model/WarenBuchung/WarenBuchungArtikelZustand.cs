/*
 * Single booking with a flag to change a Retoure position and the position it refers to.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikelZustand : SingleWarenBuchung
    {
        public bool ChangeRetourePos { get; set; }

        public int RetourePos { get; set; }
    }
}
