/*
 * Matches the presenter's three ways to show a page: set as root, push, or push modally.
 */
namespace CYLATRO.MobileApp.Shared.Core
{
    public enum NavigationOptions
    {
        SetRoot,
        Push,
        PushModal
    }
}
