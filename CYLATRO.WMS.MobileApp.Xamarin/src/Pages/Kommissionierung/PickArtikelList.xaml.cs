/*
 * Builds a quick button whose text and icon bind to the item's Title and Icon, and whose command
 * comes from the MainView element's context with the item as parameter. Styles and converters are
 * found by searching the parent chain, then the application's resources.
 */
using Xamarin.Forms;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung {
	public partial class PickArtikelContent : ContentView {
		private object LoadDataTemplate () {
			var quickButton = new QuickButton();

			quickButton.SetBinding(DefaultSvgButton.TextProperty, new Binding("Title"));
			quickButton.SetBinding(DefaultSvgButton.ImageSourceProperty, new Binding("Icon",
				converter: (IValueConverter) this.FindResource("ImageNameToImageSourceConverter"),
				converterParameter: this.FindResource("PickProzessQuickButtonColor")));
			quickButton.Style = (Style) this.FindResource("PickProzessQuickButton");
			// The command binding uses MainView as its source, so the command comes from that
			// view's context and not from the item.
			quickButton.SetBinding(DefaultSvgButton.CommandProperty, new Binding("BindingContext.QuickButtonCommand", source: this.FindByName("MainView")));
			quickButton.SetBinding(DefaultSvgButton.CommandParameterProperty, new Binding("."));

			return quickButton;
		}

		private object FindResource (string key) {
			// The nearest ancestor holding the key wins over outer ones.
			for (Element element = this; element != null; element = element.Parent) {
				if (element is VisualElement visualElement && visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out object value))
					return value;
			}

			return Application.Current.Resources[key];
		}
	}
}
