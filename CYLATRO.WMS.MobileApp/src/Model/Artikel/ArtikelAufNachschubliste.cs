/*
 * Adds replenishment quantities and the location name and key to the per-location batch model, and
 * carries them along when one article is copied into another.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufNachschubliste : ArtikelAufPlatzMitMhdChargen
    {
        public decimal MengeAufLagerplatz { get; set; }

        public decimal Menge { get; set; }

        public string WarenlagerPlatzName { get; set; }

        public int WarenLagerPlatzKey { get; set; }

        
        /// <summary>
        /// The replenishment fields are copied only when other is of this type. Copying from a
        /// plain location item leaves them unchanged. GroupArtikelMitMhdChargeInfos relies on
        /// WarenLagerPlatzKey to build a separate group for each location.
        /// </summary>
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);
            if (other is ArtikelAufNachschubliste artikelAufNachschubliste)
            {
                MengeAufLagerplatz = artikelAufNachschubliste.MengeAufLagerplatz;
                Menge = artikelAufNachschubliste.Menge;
                WarenlagerPlatzName = artikelAufNachschubliste.WarenlagerPlatzName;
                WarenLagerPlatzKey = artikelAufNachschubliste.WarenLagerPlatzKey;
            }
        }
    }
}
