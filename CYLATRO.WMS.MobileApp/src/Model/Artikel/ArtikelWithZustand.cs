/*
 * An article with a condition. AssignValuesFrom copies the condition only from another
 * ArtikelWithZustand, and subclasses such as ArtikelInBox build on this copy.
 */
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelWithZustand : Artikel
    {
        public Zustand.Zustand ArtikelZustand { get; set; }

        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelWithZustand artikelWithZustand)
            {
                ArtikelZustand = artikelWithZustand.ArtikelZustand;
            }
        }
    }
}
