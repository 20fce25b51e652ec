/*
 * Groups the port and bin ids with the options for closing the current bin and for requesting the
 * next one.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStoreWarenBuchung
    {
        public int PortId { get; set; }

        public int BinId { get; set; }

        public AutoStoreCloseBinOptions CloseBinOptions { get; set; }

        public AutoStoreRequestBinOptions NextBinOptions { get; set; }
    }
}
