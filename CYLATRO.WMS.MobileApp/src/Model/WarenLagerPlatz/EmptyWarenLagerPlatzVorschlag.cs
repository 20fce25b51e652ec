/*
 * A storage place suggestion that carries total and reserved totals instead of per-article rows.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class EmptyWarenLagerPlatzVorschlag : WarenLagerPlatz, IWarenLagerPlatzVorschlag
    {
        public decimal AnzahlGesammt { get; set; }
        public decimal AnzahlGesammtReserviert { get; set; }
        public bool IsVorgabe { get; set; }
        public bool IsPlatzWoArtikelLag { get; set; }
    }
}
