/*
 * Shows the text of one third-party license. The title is the package name, and each time the page
 * appears the text loads asynchronously after a one-second delay, with IsLoading marking the load.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class LicenseViewModel : PageViewModel
    {
        #region Fields

        private readonly ThirdPartyLicense _license;
        private bool _isLoading;
        private string _licenseText;

        #endregion

        #region Constructor

        public LicenseViewModel(IPageViewModelParams parameters, [NotNull]ThirdPartyLicense license) : base(parameters)
        {
            // The guard ensures _license is set before OnAppearing uses it to load the text.
            CodeGuard.ArgumentNotNull(license, nameof(license));
            _license = license;

            Title = license.PackageName;
        }

        #endregion

        #region Properties

        public string LicenseText
        {
            get => _licenseText;
            set => Set(ref _licenseText, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => Set(ref _isLoading, value);
        }

        #endregion

        #region Methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // The load runs as a continuation on the current scheduler after 1000 ms. The task is
            // passed to FireAndForget with ExceptionHandler instead of being awaited, so
            // OnAppearing returns at once.
            Task.Delay(1000).ContinueWith(async t => await LoadLicenseAsync(), TaskScheduler.Current).FireAndForget(ExceptionHandler);
        }

        private async Task LoadLicenseAsync()
        {
            // The text is cleared before IsLoading is set, so a reload never shows the previous
            // text during loading.
            LicenseText = null;
            IsLoading = true;
            LicenseText = await ApplicationInfo.LoadThirdPartyLicenseTextAsync(_license);
            IsLoading = false;
        }

        #endregion
    }
}
