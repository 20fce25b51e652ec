/*
 * Maps a PlatzWarenBuchung into its transfer object with the comment and, when present, the mapped
 * AutoStore booking; a null AutoStoreWarenBuchung stays null.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Mappings.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class PlatzWarenBuchungExtensions
    {
        public static MobilePlatzWarenBuchungDto Map(this PlatzWarenBuchung source)
        {
            return new MobilePlatzWarenBuchungDto
            {
                Kommentar = source.Kommentar,
                AutoStoreWarenBuchung = source.AutoStoreWarenBuchung?.Map()
            };
        }
    }
}
