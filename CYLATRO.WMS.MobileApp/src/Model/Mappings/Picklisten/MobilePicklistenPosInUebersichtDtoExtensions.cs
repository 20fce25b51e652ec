/*
 * Maps the short form of a pick position shown in the overview: quantity, place, article number
 * and status.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePicklistenPosInUebersichtDtoExtensions
    {
        public static PicklistenPosInUebersicht Map(this MobilePicklistenPosInUebersichtDto source)
        {
            // Status is a plain numeric cast, so an unknown code still produces an enum value
            // without an error.
            return new PicklistenPosInUebersicht
            {
                PickMenge = source.PickMenge,
                WarenLagerPlatzName = source.WarenLagerPlatzName,
                ArtikelNummer = source.ArtikelNummer,
                Status = (PicklistenPositionStatus)source.Status,
            };
        }
    }
}
