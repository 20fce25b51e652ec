/*
 * A storage place with the amount to pick there and the amount already picked.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenPosPlaetze : WarenLagerPlatz.WarenLagerPlatz
    {
        public decimal PickMenge { get; set; }
        public decimal PickedMenge { get; set; }
    }
}
