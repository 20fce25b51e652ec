/*
 * Copies an entered serial number and its old value from the transfer object back into the app
 * model, the reverse of EnteredSeriennummerExtensions.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Seriennummer
{
    public static class MobileEnteredSeriennummerDtoExtensions
    {
        public static EnteredSeriennummer Map(this MobileEnteredSeriennummerDto source)
        {
            return new EnteredSeriennummer
            {
                OldNummer = source.OldNummer,
                Nummer = source.Nummer
            };
        }
    }
}
