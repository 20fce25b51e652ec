/*
 * Picks a template by the item's position in the slide view's items, so slides differ by their
 * place and not by their data type.
 */
using System.Collections;
using System.Linq;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Gives the n-th slide of a slide view the n-th template; slides beyond the templates get the
    /// last one.
    /// </summary>
    public class SlideDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate[] _templates;

        public SlideDataTemplateSelector(params DataTemplate[] templates)
        {
            // An explicit null argument becomes an empty array, so OnSelectTemplate returns null
            // instead of failing.
            _templates = templates ?? new DataTemplate[0];
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (_templates.Length == 0)
            {
                return null;
            }

            var index = 0;
            if (container is RadSlideView slideView && slideView.ItemsSource is IEnumerable items)
            {
                // The position is looked up by equality in a copied list. An item that is not
                // found gives -1, and a container that is not a RadSlideView leaves 0; both map to
                // the first template.
                index = items.Cast<object>().ToList().IndexOf(item);
            }

            if (index < 0)
            {
                index = 0;
            }

            // With three templates, indexes 0, 1 and 2 get templates 0, 1 and 2, and index 5 gets
            // template 2.
            return _templates[index < _templates.Length ? index : _templates.Length - 1];
        }
    }
}
