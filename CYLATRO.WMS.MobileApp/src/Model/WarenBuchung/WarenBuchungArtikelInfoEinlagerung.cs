/*
 * Storage booking info that adds EkNetto to the serial-number info. AssignValuesFromObject copies
 * EkNetto as well when the source is of this type.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class WarenBuchungArtikelInfoEinlagerung : WarenBuchungArtikelInfoWithSeriennummer
    {
        public decimal EkNetto { get; set; }

        public override void AssignValuesFromObject(WarenBuchungArtikelInfoWithArtikelKey artikelInfoWithArtikelKey)
        {
            base.AssignValuesFromObject(artikelInfoWithArtikelKey);
            // Sources of other types leave EkNetto unchanged.
            if (artikelInfoWithArtikelKey is WarenBuchungArtikelInfoEinlagerung einlagerung)
            {
                EkNetto = einlagerung.EkNetto;
            }
        }
    }
}
