/*
 * Holds a settable core view model and reports whether an overlay view model is shown, and which
 * one. It is also disposable.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IViewModelContainer : System.IDisposable
    {
        BaseViewModel CoreViewModel { get; set; }
        bool IsOverlayVisible { get; }
        BaseViewModel CurrentOverlayViewModel { get; }
    }
}
