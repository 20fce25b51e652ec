/*
 * An SVG button styled through the "DropMenuButton" dynamic resource. When tapped, it starts
 * closing the open popup and then runs the base tap handling.
 */
using FFImageLoading.Svg.Forms;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class DefaultPopupMenuButton : DefaultSvgButton
    {
        public DefaultPopupMenuButton()
        {
            SetDynamicResource(StyleProperty, "DropMenuButton");
        }

        protected override void OnTapped(object sender, System.EventArgs e)
        {
            // The pop is not awaited, so the base tap logic runs at once.
            PopupNavigation.Instance.PopSafeAsync().FireAndForget();
            base.OnTapped(sender, e);
        }
    }
}
