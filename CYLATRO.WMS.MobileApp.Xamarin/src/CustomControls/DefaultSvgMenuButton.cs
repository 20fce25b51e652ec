/*
 * A menu variant of the SVG button that adds nothing to the base constructor.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultSvgMenuButton : DefaultSvgButton
    {
        public DefaultSvgMenuButton() : base()
        {

        }
    }
}
