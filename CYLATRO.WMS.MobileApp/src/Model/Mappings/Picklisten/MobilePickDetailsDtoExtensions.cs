/*
 * Maps pick details into the app model by mapping each order and each article detail separately.
 */
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.Mappings.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Mappings.Result;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePickDetailsDtoExtensions
    {
        public static PickDetails Map(this MobilePickDetailsDto source)
        {
            // Each collection is handled on its own, and a null collection stays null instead of
            // becoming empty.
            return new PickDetails
            {
                Bestellungen = source.Bestellungen?.Select(item => item.Map()).ToList(),
                ArtikelDetails = source.ArtikelDetails?.Select(item => item.Map()).ToList(),
            };
        }
    }
}
