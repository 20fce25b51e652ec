/*
 * Shows a camera scan page whose border overlay is resized to leave a square center window, and
 * passes each scan result first to the bound view model, then to MessagingCenter subscribers. The
 * border is recomputed whenever the page size changes.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanPage
    {
        #region Events

        public const string CamScanResultMessage = "KameraScanResult";

        #endregion

        #region Constructors

        public ScanPage()
        {
            InitializeComponent();

            SizeChanged += OnSizeChanged;
        }

        ~ScanPage()
        {
            SizeChanged -= OnSizeChanged;
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            var height = Height;
            var width = Width;
            double sideSectionX, upSectionY;
            // Keeps a 40-unit margin on the shorter side and centers a square. For example, height
            // 800 and width 400 give a 320-wide center, so the top and bottom margins are 240
            // each.
            if (height >= width)
            {
                sideSectionX = 40;
                var centerWidth = width - 2 * sideSectionX;
                upSectionY = (height - centerWidth) / 2;
            }
            else
            {
                upSectionY = 40;
                var centerHeight = height - 2 * upSectionY;
                sideSectionX = (width - centerHeight) / 2;
            }

            BorderView.BorderThickness = new Thickness(sideSectionX, upSectionY);
        }

        #endregion

        #region EventHandler

        private void Handle_OnScanResult(Result result)
        {
            // If the binding context is not a ScanPageViewModel, the result is dropped and no
            // message is sent.
            if (BindingContext is ScanPageViewModel viewModel)
            {
                viewModel.ScanResult(result.Text);
                // The page is the sender, and the full ZXing Result is the payload.
                MessagingCenter.Send(this, CamScanResultMessage, result);
            }
        }

        #endregion
    }
}
