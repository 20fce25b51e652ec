/*
 * Turns the server's warehouse booking result into the app's LagerWarenBuchungSuccessfull model.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.LagerWarenBuchungSuccessfull;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileLagerWarenBuchungSuccessfullDtoExtensions
    {
        public static Target Map(this MobileLagerWarenBuchungSuccessfullDto source)
        {
            return new Target
            {
                WarenLagerKey = source.WarenLagerKey?.kWarenlager ?? 0,
                PermanentInventurPossible = source.PermanentInventurPossible
            };
        }
    }
}
