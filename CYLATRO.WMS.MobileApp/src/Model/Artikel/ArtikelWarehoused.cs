/*
 * An article row at one storage location with its quantities and the place and warehouse names;
 * ArtikelMitEinlagerungen groups these rows by article.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelWarehoused : Artikel
    {
        public decimal MengeAktuell { get; set; }

        public string LagerPlatzName { get; set; }

        public decimal MengeGesammt { get; set; }

        public decimal Stueckzahl { get; set; }

        public string EingelagertesWarenLagerName { get; set; }

        public int LagerPlatzKey { get; set; }

        public WarenLagerPlatz.WarenLagerPlatz GetWarenLagerPlatz()
        {
            // A key of 0 or less returns null; otherwise a new place is returned that has only its
            // key and name filled in.
            return LagerPlatzKey > 0 ? new WarenLagerPlatz.WarenLagerPlatz
            {
                Key = LagerPlatzKey,
                Name = LagerPlatzName
            } : null;
        }
    }
}
