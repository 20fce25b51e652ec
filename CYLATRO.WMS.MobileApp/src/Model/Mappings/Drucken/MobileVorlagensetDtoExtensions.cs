/*
 * Maps a MobileVorlagensetDto into the app's Vorlagenset model.
 */
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Drucken
{
    public static class MobileVorlagensetDtoExtensions
    {
        public static Vorlagenset Map(this MobileVorlagensetDto source)
        {            
            // VorlagensetTyp is cast by numeric value between the two enums, so both must keep the
            // same underlying numbers; VorlagenSetKey is copied into Key unchanged.
            return new Model.Drucken.Vorlagenset
            {
                Name = source.Name,
                VorlagensetTyp = (global::CYLATRO.WMS.MobileApp.Model.Drucken.VorlagensetTyp)source.VorlagensetTyp,
                Key = source.VorlagenSetKey
            };
        }
    }
}
