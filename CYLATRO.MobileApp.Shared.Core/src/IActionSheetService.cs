/*
 * Shows an action sheet without awaiting it and tells whether one is being displayed.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IActionSheetService
    {
        bool IsDisplayingActionSheet { get; }

        void DisplayActionSheet(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons);
    }
}
