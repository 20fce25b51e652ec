/*
 * Holds an AutoStore booking and lets callers set its target from a port id and bin, then the bin
 * content.
 */
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IAutoStoreWarenBuchungDomain
    {
        AutoStoreWarenBuchung AutoStoreWarenBuchung { get; }

        void SetAutoStoreZielLagerPlatz(int portId, AutoStoreBin bin);

        void SetAutoStoreZielBinContent(AutoStoreBinContent content);
    }
}
