/*
 * Turns the server's storage-location booking result into the app's PlatzWarenBuchungSuccessfull
 * model, carrying the quantity, the piece count and the inventory flag.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.PlatzWarenBuchungSuccessfull;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobilePlatzWarenBuchungSuccessfullDtoExtensions
    {
        public static Target Map(this MobilePlatzWarenBuchungSuccessfullDto source)
        {
            return new Target
            {
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                Menge = source.Menge,
                Stueckzahl = source.Stueckzahl,
                PermanentInventurPossible = source.PermanentInventurPossible
            };
        }
    }
}
