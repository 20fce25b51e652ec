/*
 * Maps a MobileInventurDto into the app's Inventur model, the reverse of InventurExtensions.Map.
 */
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Inventur
{
    public static class MobileInventurDtoExtensions
    {
        public static Model.Inventur.Inventur Map(this MobileInventurDto source)
        {            
            // Status is cast from its integer to InventurStatus without a range check. A missing
            // InventurKey gives Key 0, which the reverse mapping wraps back into a key object.
            return new Model.Inventur.Inventur
            {
                AngelegtAm = source.AngelegtAm,
                Kommentar = source.Kommentar,
                Status = (InventurStatus)source.Status,
                IsCreatedMobile = source.IsCreatedMobile,
                VerbliebeneElemente = source.VerbliebeneElemente,
                Key = source.InventurKey?.kInventur ?? 0
            };
        }
    }
}
