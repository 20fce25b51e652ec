/*
 * Starts a permanent Inventur for platzKey; when omitted, skipInventurIfFilled defaults to false
 * and autoStoreController to null.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IPermanentInventurController
    {
        void Start(int platzKey, bool skipInventurIfFilled = false, IAutoStoreController autoStoreController = null);
    }
}
