/*
 * Identifies an AutoStore bin by its id, together with its linked WarenLagerPlatz and its
 * AutoStoreBinMode.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStoreBin
    {
        public int BinId { get; set; }

        public WarenLagerPlatz.WarenLagerPlatz WarenLagerPlatz { get; set; }

        public AutoStoreBinMode Mode { get; set; }
    }
}
