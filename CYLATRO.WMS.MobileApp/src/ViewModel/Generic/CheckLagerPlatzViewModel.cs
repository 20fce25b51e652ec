/*
 * Popup page that shows the articles on a storage place and offers three inventory choices wired
 * to the domain. The skip command is enabled only while the domain allows skipping. The title is
 * chosen each time the page appears, depending on whether the article list returned any results.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class CheckLagerPlatzViewModel : PageViewModel, IPopupViewModel
    {
        public CheckLagerPlatzViewModel(IPageViewModelParams parameters, IPermanentInventur domain) : base(parameters)
        {
            Instruction = LocalizationProvider.Localize("CheckLagerPlatz_Instruction");
            ConfirmationButtonTitle = LocalizationProvider.Localize("CheckLagerPlatz_ConfirmationButton_Title");
            CancelButtonTitle = LocalizationProvider.Localize("CheckLagerPlatz_CancelButton_Title");
            SkipButtonTitle = LocalizationProvider.Localize("CheckLagerPlatz_SkipButton_Title");

            ArtikelAufPlatzListViewModel = CreateSubViewModel<ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen>>(domain.GetArtikelServiceRequest);
            // Confirm creates and completes an inventory, while the button labelled cancel runs
            // CreateInventur.
            ConfirmationCommand = CreateCommand(domain.CreateAndCompleteInventur);
            CancelCommand = CreateCommand(domain.CreateInventur);
            // CanExecute reads domain.SkipPermanentInventurEnabled each time it is evaluated.
            SkipCommand = CreateCommand(domain.DontCreateInventur, () => domain.SkipPermanentInventurEnabled);
        }

        public string Instruction { get; }
        public string ConfirmationButtonTitle { get; }
        public string CancelButtonTitle { get; }
        public string SkipButtonTitle { get; }
        public ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen> ArtikelAufPlatzListViewModel { get; }
        public RelayCommand ConfirmationCommand { get; }
        public RelayCommand CancelCommand { get; }
        public RelayCommand SkipCommand { get; }
        /// <summary>
        /// Mirrors the skip command's CanExecute, so it reflects the domain flag at the moment it
        /// is read.
        /// </summary>
        public bool SkipPermanentInventurEnabled => SkipCommand.CanExecute(null);

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            UpdateTitle();
        }

        private void UpdateTitle()
        {
            // Uses the list's result state at the moment the page appears, so a load that
            // completes later does not change the title.
            Title = ArtikelAufPlatzListViewModel.IsResultEmpty
                ? LocalizationProvider.Localize("CheckLagerPlatz_Title_Empty")
                : LocalizationProvider.Localize("CheckLagerPlatz_Title_WithStock");
        }
    }
}
