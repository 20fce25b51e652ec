/*
 * Finds the first active svg button in the page's stack layout by a depth-first walk in child
 * order, then scrolls the scroll view to center it without animation. It also turns off
 * navigation-finished logging for this page.
 */
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage
    {
        public MenuPage()
        {
            InitializeComponent();
        }

        public void ScrollToFirstElement()
        {
            // Yields null when no active button exists, so the page then stays where it is.
            var firstPosSvgButton = GetFirstActiveSvgButton(StackLayout);
            if (firstPosSvgButton != null)
            {
                // The scroll is not awaited; FireAndForget lets this method return at once.
                TaskExtensions.FireAndForget(ScrollView.ScrollToAsync(firstPosSvgButton, ScrollToPosition.Center, false));
            }
        }
        
        [SuppressMessage("ReSharper", "RedundantOverriddenMember", Justification = "Only overriden to suppress log in this case.")]
        protected override bool ShouldLogNavigationFinished()
        {
            return false;
        }

        private DefaultSvgButton GetFirstActiveSvgButton(Element view)
        {
            if (view is DefaultSvgButton svgButton)
            {
                // An inactive button returns null, so the caller's loop moves on to the next
                // sibling.
                if (svgButton.IsActive)
                    return svgButton;
            }
            else if (view is Layout layout)
            {
                // Children are searched in order, and the first hit returns at once.
                foreach (var child in layout.Children)
                {
                    var firstPosSvgButton = GetFirstActiveSvgButton(child);

                    if (firstPosSvgButton != null)
                        return firstPosSvgButton;
                }
            }

            return null;
        }
    }
}
