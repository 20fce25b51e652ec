/*
 * State reported for a port: its bin and its AutoStorePortMode.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStorePortState
    {
        public AutoStoreBin Bin { get; set; }

        public AutoStorePortMode Mode { get; set; }
    }
}
