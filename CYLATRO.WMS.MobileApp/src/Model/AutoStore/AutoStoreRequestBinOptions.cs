/*
 * Options for requesting a bin: whether to close the current bin, and the purpose of the request.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStoreRequestBinOptions
    {
        public bool CloseCurrentBin { get; set; }

        public AutoStoreRequestBinPurpose Purpose { get; set; }
    }
}
