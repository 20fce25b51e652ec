/*
 * Maps a MobileNachschublisteDto to a Nachschubliste, copying type, quantity and the
 * BereitsInBearbeitung flag.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Nachschubliste;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    public static class MobileNachschublisteDtoExtensions
    {
        public static Nachschubliste Map(this MobileNachschublisteDto source)
        {
            // The constructor gets fixed arguments, and the initializer then overwrites Type with
            // the cast source value, since initializers run after the constructor.
            return new Nachschubliste(NachschublisteType.Nachschub, -1)
            {
                Type = (global::CYLATRO.WMS.MobileApp.Model.NachschublisteType)source.Type,
                Menge = source.Menge,
                BereitsInBearbeitung = source.BereitsInBearbeitung
            };
        }
    }
}
