/*
 * Maps a collective booking into its transfer object. Each article is first brought to the
 * with-Seriennummer type, so the serial-number-aware Map overload handles every entry.
 */
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class SammelWarenBuchungExtensions
    {
        public static MobileSammelWarenBuchungDto Map(this SammelWarenBuchung source)
        {
            return new MobileSammelWarenBuchungDto
            {
                Artikel = source.Artikel?.Select(item => ToWithSeriennummer(item).Map()).ToList(),
                Kommentar = source.Kommentar,
                AutoStoreWarenBuchung = source.AutoStoreWarenBuchung?.Map()
            };
        }

        /// <summary>
        /// The transfer object carries serial numbers for every article; an article booked without
        /// them is sent with an empty list.
        /// </summary>
        private static WarenBuchungArtikelInfoWithSeriennummer ToWithSeriennummer(WarenBuchungArtikelInfoWithArtikelKey item)
        {
            // An item that already carries serial numbers is returned as the same instance, not
            // copied.
            if (item is WarenBuchungArtikelInfoWithSeriennummer withSeriennummer)
            {
                return withSeriennummer;
            }

            var result = new WarenBuchungArtikelInfoWithSeriennummer { Key = item.Key };
            result.AssignValuesFromObject(item);
            return result;
        }
    }
}
