/*
 * Confirmation of a successful booking, with article and storage-place data, the current quantity
 * and piece count, and whether a permanent inventory is possible. AssignValuesFrom copies these
 * fields and is virtual, so subclasses such as EinlagerungResult can copy their own fields too.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungSuccessfull
    {
        public int ArtikelKey { get; set; }

        public string ArtikelNummer { get; set; }
        
        public string ArtikelName { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        public string WarenLagerPlatzName { get; set; }

        public decimal MengeAktuell { get; set; }

        public decimal StueckzahlAktuell { get; set; }

        public bool PermanentInventurPossible { get; set; }

        /// <summary>
        /// Overwrites all eight fields with the source's values. A null source throws
        /// NullReferenceException.
        /// </summary>
        public virtual void AssignValuesFrom(WarenBuchungSuccessfull warenBuchung)
        {
            this.ArtikelKey = warenBuchung.ArtikelKey;
            this.ArtikelNummer = warenBuchung.ArtikelNummer;
            this.ArtikelName = warenBuchung.ArtikelName;
            this.WarenLagerPlatzKey = warenBuchung.WarenLagerPlatzKey;
            this.WarenLagerPlatzName = warenBuchung.WarenLagerPlatzName;
            this.MengeAktuell = warenBuchung.MengeAktuell;
            this.StueckzahlAktuell = warenBuchung.StueckzahlAktuell;
            this.PermanentInventurPossible = warenBuchung.PermanentInventurPossible;
        }
    }
}
