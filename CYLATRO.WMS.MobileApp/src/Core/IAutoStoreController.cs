/*
 * Exposes the AutoStore domain and a termination check, and lets callers offer a content-capacity
 * choice whose selection arrives through the callback.
 */
using System;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAutoStoreController : IDisposable
    {
        void ShowContentCapacityChoice(Action<AutoStoreBinContent> callbackAction);
        bool CanTerminate();
        IAutoStoreDomain AutoStoreDomain { get; }
    }
}
