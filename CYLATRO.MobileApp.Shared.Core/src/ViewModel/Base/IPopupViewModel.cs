/*
 * Popup view models expose a command for cancelling.
 */
namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    public interface IPopupViewModel
    {
        RelayCommand CancelCommand { get; }
    }
}
