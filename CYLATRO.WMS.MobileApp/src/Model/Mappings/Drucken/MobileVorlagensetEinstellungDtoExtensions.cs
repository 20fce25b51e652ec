/*
 * Copies a MobileVorlagensetEinstellungDto into a VorlagensetEinstellung, carrying Drucker1,
 * Drucker2, Kopien1 and Kopien2 field for field without any validation or defaults.
 */
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Drucken
{
    public static class MobileVorlagensetEinstellungDtoExtensions
    {
        public static VorlagensetEinstellung Map(this MobileVorlagensetEinstellungDto source)
        {            
            return new VorlagensetEinstellung
            {
                Drucker1 = source.Drucker1,
                Drucker2 = source.Drucker2,
                Kopien1 = source.Kopien1,
                Kopien2 = source.Kopien2
            };
        }
    }
}
