using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung {

    public partial class PickArtikelContent : ContentView {

        private DataTemplate CreateInfoItemTemplate() {
            return new DataTemplate(() => {
                var rootLayout = new StackLayout {
                    Spacing = 0
                };

                var infoLayout = new StackLayout {
                    Style = FindStyle("InfoListStyle")
                };

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, "Value");
                valueLabel.Style = FindStyle("SecoundHandleLabel");
                valueLabel.AutomationId = "SecoundHandleLabel";
                infoLayout.Children.Add(valueLabel);

                var keyLabel = new Label();
                keyLabel.SetBinding(Label.TextProperty, "Key");
                keyLabel.Style = FindStyle("HandleNameLabel");
                infoLayout.Children.Add(keyLabel);

                rootLayout.Children.Add(infoLayout);

                var separator = new BoxView {
                    Style = FindStyle("SeparatorStyle")
                };
                rootLayout.Children.Add(separator);

                return rootLayout;
            });
        }

        private Style FindStyle(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var localValue)) {
                return localValue as Style;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue)) {
                return appValue as Style;
            }
            return null;
        }
    }
}
