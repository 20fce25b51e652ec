/*
 * Shows an action sheet asynchronously with cancel, destructive and any number of extra buttons.
 */
using System.Threading.Tasks;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IActionSheetPresenter
    {
        Task DisplayActionSheetAsync(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons);
    }
}
