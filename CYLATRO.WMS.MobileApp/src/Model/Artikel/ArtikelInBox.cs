/*
 * An article with a condition plus its current and total quantity in a box. AssignValuesFrom adds
 * these two quantities on top of the condition that ArtikelWithZustand copies.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelInBox : ArtikelWithZustand
    {
        public decimal MengeAktuell { get; set; }

        public decimal MengeInsgesammt { get; set; }

        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);
            
            if (other is ArtikelInBox artikel)
            {
                MengeAktuell = artikel.MengeAktuell;
                MengeInsgesammt = artikel.MengeInsgesammt;
            }
        }
    }
}
