/*
 * Converts an app Inventur into the MobileInventurDto, the reverse of
 * MobileInventurDtoExtensions.Map.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Inventur
{
    public static class InventurExtensions
    {
        public static MobileInventurDto Map(this Model.Inventur.Inventur source)
        {            
            // Status is cast to its numeric value, and the plain Key is wrapped in a new
            // WMSInventurKey, so a Key of 0 still produces a key object.
            return new MobileInventurDto
            {
                AngelegtAm = source.AngelegtAm,
                Kommentar = source.Kommentar,
                Status = (int)source.Status,
                VerbliebeneElemente = source.VerbliebeneElemente,
                IsCreatedMobile = source.IsCreatedMobile,
                InventurKey = new WMSInventurKey(source.Key)
            };
        }
    }
}
