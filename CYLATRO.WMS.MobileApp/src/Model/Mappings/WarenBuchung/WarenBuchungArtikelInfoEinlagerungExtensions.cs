/*
 * Builds the storage booking article DTO the same way as the pick mapping. The shared article-info
 * fields are set first, then EkNetto and the mapped serial numbers.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class WarenBuchungArtikelInfoEinlagerungExtensions
    {
        public static MobileWarenBuchungArtikelInfoEinlagerungDto Map(this WarenBuchungArtikelInfoEinlagerung source)
        {
            // Called by class name; source.Map() would bind to this more specific overload
            // instead.
            MobileWarenBuchungArtikelInfoWithArtikelKeyDto warenBuchungArtikelInfoDto = WarenBuchungArtikelInfoExtensions.Map(source);

            CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung.MobileWarenBuchungArtikelInfoEinlagerungDto target = new CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung.MobileWarenBuchungArtikelInfoEinlagerungDto();
            target.AssignValuesFromObject(warenBuchungArtikelInfoDto);

            target.EkNetto = source.EkNetto;
            // Each serial number goes through the Seriennummer mappings, and a null list stays
            // null.
            target.Seriennummern = source.Seriennummern?.Select(item => item.Map()).ToList();

            return target;
        }
    }
}
