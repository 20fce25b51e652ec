/*
 * Copies an entered serial number and its old value from the app model into the transfer object.
 * MobileEnteredSeriennummerDtoExtensions does the reverse.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Seriennummer
{
    public static class EnteredSeriennummerExtensions
    {
        public static MobileEnteredSeriennummerDto Map(this EnteredSeriennummer source)
        {
            return new MobileEnteredSeriennummerDto
            {
                OldNummer = source.OldNummer,
                Nummer = source.Nummer
            };
        }
    }
}
