using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MhdKeyboard : ContentView
    {
        public MhdKeyboard(MhdKeyboardViewModel viewModel)
        {
            // Null is rejected before InitializeComponent runs, so no view is ever built without a
            // view model and ViewModel is never null.
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            InitializeComponent();
            // Five columns: months 1 to 10 fill two rows, the last two start the third.
            for (var index = 0; index < 10; index++)
            {
                MonthPanel.Children.Add(CreateMonthButton(index), index % 5, index / 5);
            }
            AddLastMonthButtons(MonthPanel, 2);
            KeyboardGrid.Children.Add(CreateYearPanel(), 0, 1);
            AddActionButtons(ActionPanel);
            ActionPanel.Children[0].SetDynamicResource(StyleProperty, "OverlayCancelButton");
            ActionPanel.Children[1].SetDynamicResource(StyleProperty, "OverlayOkButton");
            // Set after InitializeComponent so the XAML bindings resolve against this view model.
            BindingContext = viewModel;
        }

        public MhdKeyboardViewModel ViewModel { get; }
    }
}
