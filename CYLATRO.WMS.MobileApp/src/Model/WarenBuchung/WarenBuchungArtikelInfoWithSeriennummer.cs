/*
 * Booking info that carries entered serial numbers. The collection starts empty, and
 * AssignValuesFromObject takes over the source's collection when the source also carries serial
 * numbers.
 */
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikelInfoWithSeriennummer : WarenBuchungArtikelInfoWithArtikelKey
    {
        public WarenBuchungArtikelInfoWithSeriennummer()
        {
            Seriennummern = new ObservableCollection<EnteredSeriennummer>();
        }
        public ObservableCollection<EnteredSeriennummer> Seriennummern { get; set; }

        public override void AssignValuesFromObject(WarenBuchungArtikelInfoWithArtikelKey artikelInfoWithArtikelKey)
        {
            base.AssignValuesFromObject(artikelInfoWithArtikelKey);
            if (artikelInfoWithArtikelKey is WarenBuchungArtikelInfoWithSeriennummer einlagerung)
            {
                // The collection instance is shared, so changes made through either object show in
                // both. Sources of other types keep the current collection.
                Seriennummern = einlagerung.Seriennummern;
            }
        }
    }
}
