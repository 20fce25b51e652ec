/*
 * Maps a MobilePicklistenPosPlaetzeDto to PicklistenPosPlaetze by reusing the base storage-place
 * mapping and then adding the pick quantities.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobilePicklistenPosPlaetzeDtoExtensions
    {
        public static PicklistenPosPlaetze Map(this MobilePicklistenPosPlaetzeDto source)
        {
            // The base mapping is called by class name instead of as source.Map(), which would
            // resolve to this same overload.
            var sourceArticle = MobileWarenLagerPlatzDtoExtensions.Map(source);

            var result = new PicklistenPosPlaetze();
            result.AssignValuesFrom(sourceArticle);

            result.PickedMenge = source.PickedMenge;
            result.PickMenge = source.PickMenge;

            return result;
        }
    }
}
