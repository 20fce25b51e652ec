/*
 * Maps a pick-box transfer object to the app model and flattens its three key objects into plain
 * ids.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten
{
    public static class MobilePickBoxDtoExtensions
    {
        public static PickBox Map(this MobilePickBoxDto source)
        {
            return new PickBox
            {
                AuftragMenge = source.AuftragMenge,
                AuftragKey = source.AuftragKey?.kAuftrag ?? 0,
                AuftragNr = source.AuftragNr,
                Status = (PicklistenPositionStatus)source.Status,
                BoxPlatzId = source.BoxPlatzId,
                Key = source.BoxPlatzKey?.kBoxPlatz ?? 0,
                WarenLagerPlatzKey = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0
            };
        }
    }
}
