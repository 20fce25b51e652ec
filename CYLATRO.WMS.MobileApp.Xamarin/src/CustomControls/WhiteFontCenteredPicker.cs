/*
 * Subclasses Picker without adding any members, so in shared code it behaves exactly like a
 * Picker.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class WhiteFontCenteredPicker : Picker
    {
        public WhiteFontCenteredPicker()
        {

        }
    }
}
