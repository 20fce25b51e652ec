using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Slide view whose items can each get their own template through a template selector.
    /// </summary>
    public class DefaultSlideView : RadSlideView
    {
        public DataTemplateSelector ItemTemplateSelector
        {
            get => ItemTemplate as DataTemplateSelector;
            set => ItemTemplate = value;
        }
    }
}
