using System;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Typ hides the inherited property, so a base-typed reference reads and writes a different
    /// value.
    /// </summary>
    public class WarenLagerPlatzAllInfo : WarenLagerPlatz
    {
        public LagerPlatzTyp Typ { get; set; }
        public string Kommentar { get; set; }
        public DateTime WmsInventurDatum { get; set; }
        public decimal GewichtMax { get; set; }
    }
}
