using System;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    /// <summary>
    /// Typ hides the inherited property but forwards to it, so a base-typed reference reads and
    /// writes the same value.
    /// </summary>
    public class WarenLagerPlatzAllInfo : WarenLagerPlatz
    {
        public new LagerPlatzTyp Typ { get { return base.Typ; } set { base.Typ = value; } }
        public string Kommentar { get; set; }
        public DateTime WmsInventurDatum { get; set; }
        public decimal GewichtMax { get; set; }
    }
}
