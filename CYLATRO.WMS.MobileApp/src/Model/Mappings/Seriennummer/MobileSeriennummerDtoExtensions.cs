/*
 * Maps a serial-number transfer object to the app model.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Seriennummer
{
    public static class MobileSeriennummerDtoExtensions
    {
        public static MobileApp.Model.Seriennummer.Seriennummer Map(this MobileSeriennummerDto source)
        {
            return new MobileApp.Model.Seriennummer.Seriennummer
            {
                Nummer = source.Nummer,
                ArtikelKey = source.LagerArtikelKey?.kLagerArtikel ?? 0
            };
        }
    }
}
