/*
 * Turns the box-filling transfer object into the app model and maps each position through its own
 * Map extension.
 */
using System.Linq;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobileBoxenFuellenDatenDtoExtensions
    {
        public static BoxenFuellenDaten Map(this MobileBoxenFuellenDatenDto source)
        {
            return new BoxenFuellenDaten
            {
                PicklisteKey = source.PicklisteKey?.kPickliste ?? 0,
                Positionen = source.Positionen?.Select(item => item.Map()).ToList()
            };
        }
    }
}
