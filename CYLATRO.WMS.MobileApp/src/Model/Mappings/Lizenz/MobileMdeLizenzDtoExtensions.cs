/*
 * Converts a MobileMdeLizenzDto into ClientLizenzen.
 */
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lizenz;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Lizenz
{
    public static class MobileMdeLizenzDtoExtensions
    {
        public static ClientLizenzen Map(this MobileMdeLizenzDto source)
        {
            // Each ProzessLizenzen entry is cast by value to MdeLizenz in a new list. A null
            // collection stays null, and an empty one gives an empty list.
            return new ClientLizenzen
            {
                MhdChargenSeriennummernLizenz = source.MhdChargenSeriennummernLizenz,
                ProzessLizenzen = source.ProzessLizenzen?.Select(l => (MdeLizenz)l).ToList()
            };
        }
    }
}
