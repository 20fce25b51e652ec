/*
 * Pairs an AutoStore port id with the WarenLagerPlatz associated with that port.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStorePort
    {
        public int PortId { get; set; }

        public WarenLagerPlatz.WarenLagerPlatz WarenLagerPlatz { get; set; }
    }
}
