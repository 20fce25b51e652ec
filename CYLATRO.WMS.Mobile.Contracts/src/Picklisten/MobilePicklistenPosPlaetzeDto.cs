/*
 * Adds PickMenge and PickedMenge to the storage-slot data. Neither of the two carries a DataMember
 * attribute.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobilePicklistenPosPlaetzeDto : MobileWarenLagerPlatzDto
    {
        public decimal PickMenge { get; set; }
        public decimal PickedMenge { get; set; }
    }
}
