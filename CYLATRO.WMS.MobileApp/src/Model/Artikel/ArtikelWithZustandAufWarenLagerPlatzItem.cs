/*
 * An article on a storage place with batch and best-before data, extended with its condition and
 * return details: position, number, reason text and comments. Equality adds RetourePosition to the
 * base comparison, so the same article from two return positions counts as two entries.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelWithZustandAufWarenLagerPlatzItem : ArtikelAufPlatzMitMhdChargen
    {
        public Zustand.Zustand ArtikelZustand { get; set; }

        public int RetourePosition { get; set; }

        public string RetoureNummer { get; set; }

        /// <summary>
        /// The reason is plain text here, while RetourenStatusInfo uses ReturnReason.
        /// </summary>
        public string Grund { get; set; }

        public string GrundKommentar { get; set; }

        public string ZustandKommentar { get; set; }

        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelWithZustandAufWarenLagerPlatzItem artikelWithZustandAufWarenLagerPlatzItem)
            {
                ArtikelZustand = artikelWithZustandAufWarenLagerPlatzItem.ArtikelZustand;
                RetourePosition = artikelWithZustandAufWarenLagerPlatzItem.RetourePosition;
                RetoureNummer = artikelWithZustandAufWarenLagerPlatzItem.RetoureNummer;
                Grund = artikelWithZustandAufWarenLagerPlatzItem.Grund;
                GrundKommentar = artikelWithZustandAufWarenLagerPlatzItem.GrundKommentar;
                ZustandKommentar = artikelWithZustandAufWarenLagerPlatzItem.ZustandKommentar;
            }
        }

        public override bool Equals(object obj)
        {
            // The base comparison runs first. Afterwards the other object must be of this type and
            // have the same RetourePosition, so positions 3 and 4 differ even if everything else
            // matches.
            if (!base.Equals(obj))
            {
                return false;
            }

            return obj is ArtikelWithZustandAufWarenLagerPlatzItem art && RetourePosition == art.RetourePosition;
        }
    }
}
