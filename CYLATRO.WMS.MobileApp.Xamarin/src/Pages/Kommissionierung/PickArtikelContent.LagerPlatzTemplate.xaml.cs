/*
 * Builds one list-item view that shows the bound item's Value above its Key, with styles taken
 * from application-wide resources.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    public partial class PickArtikelContent : ContentView
    {
        private object LagerPlatzDataTemplate()
        {
            var valueLabel = new Label { Style = (Style)Application.Current.Resources["InfoListItemText"], AutomationId = "PickDetailTextLabel" };
            // The path is resolved against each item's BindingContext, so items need Value and Key
            // properties.
            valueLabel.SetBinding(Label.TextProperty, "Value");
            var keyLabel = new Label { Style = (Style)Application.Current.Resources["InfoListItemDetailText"] };
            keyLabel.SetBinding(Label.TextProperty, "Key");

            // Children order puts the value above its key label.
            return (new StackLayout
            {
                Style = (Style)Application.Current.Resources["InfoListStyle"],
                Children =
                {
                    valueLabel,
                    keyLabel
                }
            });
        }
    }
}
