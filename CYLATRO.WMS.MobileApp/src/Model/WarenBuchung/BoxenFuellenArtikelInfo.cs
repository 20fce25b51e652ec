/*
 * Carries an article booking for filling a box: the article fields taken from a booking info, plus
 * the box place and order taken from a box-filling item.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class BoxenFuellenArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey
    {
        public BoxenFuellenArtikelInfo()
        {

        }

        /// <summary>
        /// item.Position.BoxPlatz must be non-null; its Key becomes BoxPlatzKey and its AuftragKey
        /// becomes BestellungKey.
        /// </summary>
        public BoxenFuellenArtikelInfo(WarenBuchungArtikelInfoWithArtikelKey artikelInfo, Picklisten.BoxenFuellenItem item)
        {
            ArtikelKey = artikelInfo.Key;
            Key = artikelInfo.Key;
            Charge = artikelInfo.Charge;
            Mhd = artikelInfo.Mhd;
            Stueckzahl = artikelInfo.Stueckzahl;
            BoxPlatzKey = item.Position.BoxPlatz.Key;
            BestellungKey = item.Position.BoxPlatz.AuftragKey;
        }

        public int ArtikelKey { get; set; }
        public int BestellungKey { get; set; }
        public int BoxPlatzKey { get; set; }
    }
}
