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
            // Article list and AutoStore booking stay null when the source has none, rather than
            // becoming empty.
            return new MobileSammelWarenBuchungDto
            {
                Artikel = source.Artikel?.Select(item => item.Map()).ToList(),
                Kommentar = source.Kommentar,
                AutoStoreWarenBuchung = source.AutoStoreWarenBuchung?.Map()
            };
        }
    }
}
