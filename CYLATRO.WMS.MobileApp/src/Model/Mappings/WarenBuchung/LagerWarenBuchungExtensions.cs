/*
 * Maps the app's LagerWarenBuchung into its transfer object, copying the comment and converting
 * the mode.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Source = CYLATRO.WMS.MobileApp.Model.WarenBuchung.LagerWarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class LagerWarenBuchungExtensions
    {
        public static MobileLagerWarenBuchungDto Map(this Source source)
        {
            return new MobileLagerWarenBuchungDto
            {
                Kommentar = source.Kommentar,
                Mode = (global::CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung.MobileLagerWarenBuchungMode)source.Mode
            };
        }
    }
}
