using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Lets the layout be left out of the native view tree. Only a layout that draws nothing
        /// of its own (no background, no gestures) can be left out.
        /// </summary>
        public static void SetToCompressedLayout(this Layout layout)
        {
            if (layout.BackgroundColor != Color.Default || layout.GestureRecognizers.Count > 0)
            {
                return;
            }

            CompressedLayout.SetIsHeadless(layout, true);
        }

        /// <summary>
        /// Xamarin.Forms takes an AutomationId only once; a second, different id is ignored here
        /// instead of throwing.
        /// </summary>
        public static void SetAutomationIdSafely(this Element element, string automationId)
        {
            if (automationId == null || element.AutomationId != null)
            {
                return;
            }

            element.AutomationId = automationId;
        }

        public static void AddChild(this Grid grid, View view, int row, int column, int rowSpan = 1, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumnSpan(view, columnSpan);

            grid.Children.Add(view);
        }

        /// <summary>
        /// Closes the top popup; with no popup open nothing happens.
        /// </summary>
        public static Task PopSafeAsync(this IPopupNavigation popupNavigation, bool animate = true)
        {
            if (popupNavigation.PopupStack.Count == 0)
            {
                return Task.CompletedTask;
            }

            return popupNavigation.PopAsync(animate);
        }
    }
}
