/*
 * Lays out the popup's cancel and accept buttons in a grid whose columns depend on the platform
 * the app runs on. The columns are added in code after InitializeComponent, which creates
 * ButtonLayout, CancelButton and AcceptButton from the XAML. Only the button columns change
 * between platforms.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupButtons : ContentView
    {
        public PopupButtons()
        {
            InitializeComponent();

            // A platform other than these three gets no columns, so both buttons keep whatever
            // placement the XAML gives them.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    // The star column takes up the leftover width, so the two auto-sized buttons
                    // sit at the right end, with cancel before accept.
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    Grid.SetColumn(CancelButton, 1);
                    Grid.SetColumn(AcceptButton, 2);
                    break;
                case Device.iOS:
                    // Two star columns split the width into equal halves, with cancel on the left.
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                    Grid.SetColumn(CancelButton, 0);
                    Grid.SetColumn(AcceptButton, 1);

                    break;
                case Device.UWP:
                    // UWP also uses equal halves but puts accept on the left and cancel on the
                    // right.
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                    ButtonLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                    Grid.SetColumn(CancelButton, 1);
                    Grid.SetColumn(AcceptButton, 0);
                    break;
            }
        }
    }
}
