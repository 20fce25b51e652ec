/*
 * Builds the booking transfer object for serial-numbered articles by reusing the plain
 * article-info mapper and adding the serial numbers.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class WarenBuchungArtikelInfoWithSeriennummerExtensions
    {
        public static MobileWarenBuchungArtikelInfoWithSeriennummerDto Map(
            this WarenBuchungArtikelInfoWithSeriennummer source)
        {
            // source is handed to the plain article-info mapper, which fills the article fields.
            var artikelInfo = WarenBuchungArtikelInfoExtensions.Map(source);

            var result = new MobileWarenBuchungArtikelInfoWithSeriennummerDto
            {
                Seriennummern = source.Seriennummern.Select(s => s.Map()).ToList(),
            };

            // This runs after the initializer, so any value it assigns takes precedence over the
            // Seriennummern set above.
            result.AssignValuesFromObject(artikelInfo);
            return result;
        }
    }
}
