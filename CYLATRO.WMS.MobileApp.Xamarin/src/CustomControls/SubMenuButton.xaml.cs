/*
 * Replaces the shared submenu button's content with a 24-unit-wide SVG icon loaded from an
 * embedded resource.
 */
using FFImageLoading.Svg.Forms;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class SubMenuButton : CYLATRO.MobileApp.Shared.Xamarin.CustomControls.SubMenuButton
    {
		public SubMenuButton()
		{
            // The image below carries the same AutomationId, so a lookup by this id can match
            // either the button or its icon.
            AutomationId = "MoreButton";

            Content = new SvgCachedImage
            {
                WidthRequest = 24,
                AutomationId = "MoreButton",
                Source = CustomSvgImageSource.FromResource("CYLATRO.WMS.MobileApp.Xamarin.Resources.DropdownMenu.more-24px.svg")
            };
        }
    }
}
