/*
 * Turns the app's SubsetPickInput into the pick input DTO sent for a subset pick.
 */
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class SubsetEingabeResultExtensions
    {
        public static MobileSubsetPickInputDto Map(this SubsetPickInput source)
        {
            return new MobileSubsetPickInputDto
            {
                Stueckzahl = source.Stueckzahl,
                SubsetValues = source.SubsetValues?.Select(v => v.Map()).ToList(),
                PicklistePos = new PicklistePosKey(source.PicklistePosKey ?? 0),
                WarenLagerEingangIndex = source.OriginalSubsetIndex
            };
        }
    }
}
