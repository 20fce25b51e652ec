/*
 * Lists third-party licenses and forwards a chosen one to the settings domain. The list loads
 * after a one-second delay when the page is pushed, or when the page reappears with an empty list.
 * SelectedLicense only triggers the forwarding and never keeps a selection.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class LicensesViewModel : PageViewModel
    {
        #region Fields

        private readonly ISettingsDomain _domainModel;
        private bool _isLoading;
        private List<ThirdPartyLicense> _licenses;

        #endregion

        #region Constructor

        public LicensesViewModel(IPageViewModelParams parameters, [NotNull]ISettingsDomain domainModel) : base(parameters)
        {
            CodeGuard.ArgumentNotNull(domainModel, nameof(domainModel));
            // Stored for SelectedLicense, which hands each chosen license to the domain.
            _domainModel = domainModel;

            Title = LocalizationProvider.Localize("ThirdPartyLicenses_Title");
        }

        #endregion

        #region Properties

        public List<ThirdPartyLicense> Licenses
        {
            get => _licenses;
            set => Set(ref _licenses, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => Set(ref _isLoading, value);
        }

        public ThirdPartyLicense SelectedLicense
        {
            // Always null, so no row stays selected.
            get => null;
            set
            {
                if (value != null)
                {
                    _domainModel.OnLicenseSelected(value);
                }

                // Raised even for null, so bindings read null back and the selection clears after
                // each choice.
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // When Licenses is null, the null-conditional comparison is false, so only isPushed
            // starts a load. A non-empty list is kept when the page reappears without being
            // pushed.
            if (isPushed || Licenses?.Count == 0)
            {
                Task.Delay(1000).ContinueWith(async t => await LoadLicensesAsync(), TaskScheduler.Current).FireAndForget(ExceptionHandler);
            }
        }

        private async Task LoadLicensesAsync()
        {
            // Clearing first removes the old list while IsLoading is shown.
            Licenses = null;
            IsLoading = true;
            Licenses = await ApplicationInfo.LoadThirdPartyLicensesAsync();
            IsLoading = false;
        }

        #endregion
    }
}
