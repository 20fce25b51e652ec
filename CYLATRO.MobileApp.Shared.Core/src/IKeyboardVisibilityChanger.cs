/*
 * Shows or hides the on-screen keyboard.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public interface IKeyboardVisibilityChanger
    {
        void HideKeyboard();

        void ShowKeyboard();
    }
}
