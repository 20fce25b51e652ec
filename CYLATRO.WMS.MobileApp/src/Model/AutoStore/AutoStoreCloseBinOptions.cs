/*
 * Options for closing a bin, holding only the bin content with its capacity.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStoreCloseBinOptions
    {
        public AutoStoreBinContent Content { get; set; }
    }
}
