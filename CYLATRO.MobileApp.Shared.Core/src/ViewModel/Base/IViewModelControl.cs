/*
 * Sets, removes and queries input focus by a string identifier. The set and remove calls return a
 * bool.
 */
namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base
{
    public interface IViewModelControl
    {
        bool SetFocus(string identifier);

        bool RemoveFocus(string identifier);

        bool HasFocus();

        string GetFocusIdentifier();
    }
}
