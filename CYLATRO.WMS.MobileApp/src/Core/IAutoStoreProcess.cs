/*
 * Reports which AutoStore bin and port actions are currently allowed; ChangePortEnabled also
 * returns an explanation through its out error string.
 */
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAutoStoreProcess
    {
        IAutoStoreController AutoStoreController { get; }
        bool CloseBinEnabled();
        bool RequestEmptyBinEnabled();
        bool RequestBinEnabled();
        bool ChangePortEnabled(out string error);
        void RequestBin();
        bool MayTerminateWithOpenPort();
    }
}
