/*
 * Holds the state of a scan page. While the page is shown, it sets both the scanning and analyzing
 * flags. A scan result clears both flags and triggers a vibration. Leaving the page turns
 * scanning, analysis and the torch off. ScanResult stores the scanned text in ScannedInput, and
 * each OnAppearing clears it, so the value only reflects a scan made during the current visit.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ScanPageViewModel : PageViewModel
    {
        #region Private members

        private readonly IVibrationService _vibrationService;
        private bool                       _isScanning;
        private bool                       _isAnalyzing;
        private bool                       _isTorchOn;

        #endregion

        #region Public fields

        /// <summary>
        /// Unlike the flags below, this property does not go through Set, so assigning it raises no
        /// change notification of its own.
        /// </summary>
        public string ScannedInput { get; private set; }

        public bool IsScanning
        {
            get => _isScanning;
            set => Set(ref _isScanning, value);
        }

        public bool IsAnalyzing
        {
            get => _isAnalyzing;
            set => Set(ref _isAnalyzing, value);
        }

        public bool IsTorchOn
        {
            get => _isTorchOn;
            set => Set(ref _isTorchOn, value);
        }

        public RelayCommand FlashToggleCommand { get; }

        #endregion

        #region Constructors

        public ScanPageViewModel(IPageViewModelParams parameters, IVibrationService vibrationService) : base(parameters)
        {
            // The service is required because ScanResult calls it on every scan. A null service
            // fails here at construction rather than at the first scan.
            _vibrationService = vibrationService ?? throw new ArgumentNullException(nameof(vibrationService));

            Title = LocalizationProvider.Localize("ScanPage_Title");

            FlashToggleCommand = CreateCommand(ToggleTorch, nameof(FlashToggleCommand));
        }

        #endregion

        #region Private methods

        private void ToggleTorch()
        {
            IsTorchOn = !IsTorchOn;
        }

        #endregion

        #region Public methods

        public void ScanResult(string input)
        {
            // The input is stored before the flags are cleared, so anything reacting to IsScanning
            // or IsAnalyzing turning false already finds the new input.
            ScannedInput = input;
            IsAnalyzing = false;
            IsScanning = false;

            _vibrationService.Vibrate();
        }

        #endregion

        #region HandleLifecycle

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Clears any result from an earlier visit before scanning restarts.
            ScannedInput = null;
            IsAnalyzing = true;
            IsScanning = true;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            IsAnalyzing = false;
            IsScanning = false;
            // The torch is only ever switched by FlashToggleCommand, so it is reset here to avoid
            // staying on after the page is left.
            IsTorchOn = false;
        }

        #endregion
    }
}
