/*
 * Builds the barcode keyboard control and, when given a view model, hands it the barcode entry
 * field and listens for culture changes.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Resources.Localization.TranslateExtension;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using CYLATRO.WMS.MobileApp.Model.Components;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	public partial class MhdKeyboard
	{
		public MhdKeyboardViewModel ViewModel { get; }

        /// <summary>
        /// This path leaves ViewModel null and attaches no culture-change handler.
        /// </summary>
        public MhdKeyboard()
        {
            InitializeComponent();
        }

        public MhdKeyboard(MhdKeyboardViewModel viewModel)
		{
			ViewModel = viewModel;

			SetBindingContext();

			InitializeComponent();

			// Must follow InitializeComponent, which creates TxtBarcode; before it the field is
			// still null.
			ViewModel.BarcodeInformation = TxtBarcode;

			TxtBarcode.HorizontalOptions = LayoutOptions.EndAndExpand;


			TranslateExtension.Culture.CurrentCultureChanged += CurrentCultureChanged;
        }
    }
}
