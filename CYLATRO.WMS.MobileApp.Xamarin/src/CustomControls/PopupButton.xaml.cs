/*
 * Popup button view whose constructor sets the cancel button's horizontal layout for the running
 * platform after loading its XAML.
 */
#region

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PopupButton : ContentView
{
    public PopupButton()
    {
        InitializeComponent();

        // InitializeComponent must run first because it creates CancelButton; platforms other than
        // these three keep the XAML setting.
        switch (Device.RuntimePlatform)
        {
            case Device.Android:
            case Device.UWP:
                CancelButton.HorizontalOptions = LayoutOptions.End;
                break;
            case Device.iOS:
                CancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                break;
        }
    }
}
