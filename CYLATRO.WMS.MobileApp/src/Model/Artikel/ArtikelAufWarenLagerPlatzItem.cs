/*
 * Adds location quantities and batch details to an article with Zustand and copies them in
 * AssignValuesFrom. Equality and hashing are defined by batch identity (ChargeNummer,
 * SubsetNumber, Mhd) on top of the base comparison.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufWarenLagerPlatzItem : ArtikelWithZustand
    {
        public virtual decimal MengeAktuell { get; set; }
        
        public decimal MengeAufPickliste { get; set; }
        
        public decimal StueckzahlAktuell { get; set; }
        
        public decimal StueckzahlAufPickliste { get; set; }
        
        public DateTime Mhd { get; set; }
        
        public string ChargeNummer { get; set; }
        
        public string SubsetNumber { get; set; }
        
        public string Dimensionen { get; set; }
        
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);
            // For a plain article the quantity and batch fields keep their current values.
            if (other is ArtikelAufWarenLagerPlatzItem artikelAufWarenLagerPlatzItem)
            {
                MengeAktuell = artikelAufWarenLagerPlatzItem.MengeAktuell;
                MengeAufPickliste = artikelAufWarenLagerPlatzItem.MengeAufPickliste;
                StueckzahlAktuell = artikelAufWarenLagerPlatzItem.StueckzahlAktuell;
                StueckzahlAufPickliste = artikelAufWarenLagerPlatzItem.StueckzahlAufPickliste;
                Mhd = artikelAufWarenLagerPlatzItem.Mhd;
                ChargeNummer = artikelAufWarenLagerPlatzItem.ChargeNummer;
                SubsetNumber = artikelAufWarenLagerPlatzItem.SubsetNumber;
                Dimensionen = artikelAufWarenLagerPlatzItem.Dimensionen;
            }
        }

        public override bool Equals(object obj)
        {
            // Quantities and Dimensionen play no part in equality, so two rows of the same batch
            // with different amounts compare equal.
            if (!base.Equals(obj))
            {
                return false;
            }

            // This type check keeps the cast below from yielding null when base.Equals accepted an
            // object of another type.
            if (!(obj is ArtikelAufWarenLagerPlatzItem))
            {
                return false;
            }

            var item = obj as ArtikelAufWarenLagerPlatzItem;
            return ChargeNummer == item.ChargeNummer && SubsetNumber == item.SubsetNumber && Mhd.Equals(item.Mhd);
        }
        
        public override int GetHashCode()
        {
            // Integer addition wraps on overflow in the default unchecked context.
            var hashCode = base.GetHashCode() + Mhd.GetHashCode();
            var hashCode2 = ChargeNummer?.GetHashCode();
            if (hashCode2 != null)
            {
                return hashCode + hashCode2.GetValueOrDefault();
            }

            // Without a ChargeNummer the result is the hash of SubsetNumber alone, or 0 if that is
            // null as well. Base and Mhd do not contribute in this case.
            var hashCode3 = SubsetNumber?.GetHashCode();

            return hashCode3.GetValueOrDefault();
        }
    }
}
