/*
 * A RadButton subclass with an empty constructor and no added behavior.
 */
using Telerik.XamarinForms.Input;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultRadButton : RadButton
    {
        public DefaultRadButton()
        {
        }
    }
}
