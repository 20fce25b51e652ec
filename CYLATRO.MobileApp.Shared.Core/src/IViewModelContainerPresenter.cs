/*
 * Shows view model containers as a root, pushed or modal page, goes back a given number of pages,
 * and opens, closes, toggles or queries a menu overlay.
 */
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IViewModelContainerPresenter
    {
        Task SetRootPageAsync(IViewModelContainer container);

        Task ShowPageAsync(IViewModelContainer container, int pagesToRemoveBefore = 0);

        Task ShowPageModalAsync(IViewModelContainer container, int pagesToRemoveBefore = 0);

        Task GoBackAsync(int count = 1);

        bool IsMenuOverlayPresented();

        void OpenMenu();

        void CloseMenu();

        void ToggleMenu();

        void Reset();
    }
}
