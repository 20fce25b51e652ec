/*
 * Hosts a keyboard view whose compiled XAML binds to the supplied MengeKeyboardViewModel, which is
 * also exposed through a read-only property.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengeKeyboard : ContentView
    {
        public MengeKeyboard(MengeKeyboardViewModel viewModel)
        {
            // A null view model throws here, before InitializeComponent builds any markup.
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            InitializeComponent();
            BindingContext = viewModel;
        }

        public MengeKeyboardViewModel ViewModel { get; }
    }
}
