using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// An input control drawn with a border whose colour follows the focus.
    /// </summary>
    public interface IControlElement
    {
        Color BorderColor { get; }

        Color BorderColorFocused { get; }

        Color BackgroundColor { get; }
    }
}
