/*
 * Shows a popup about storage places that already hold an article with the same best-before date
 * (Mhd) and charge. SetArtikel builds the title from localized parts and enables confirmation only
 * when isError is false. It then either hides the list (no article) or loads the article's key,
 * Mhd and charge into the list's service request and refreshes it. While the popup is on screen,
 * the request's exception event is handled: NotFoundException adds a completion note to
 * Instruction and hides the list, while any other exception goes to the general handler.
 * PostAnyway closes the popup before running the caller's action.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// Popup view model listing inventory locations with the same Mhd/charge combination.
    /// </summary>
    public partial class SelectLagerPlatzSameMhdChargeViewModel : PageViewModel, IPopupViewModel
    {
        private string _instruction;

        /// <summary>
        /// Gets the title of the confirmation button.
        /// </summary>
        public string ConfirmationButtonTitle { get; }

        /// <summary>
        /// Gets the title of the cancel button.
        /// </summary>
        public string CancelButtonTitle { get; }

        /// <summary>
        /// Gets the list view model of the inventory locations.
        /// </summary>
        public ServiceListRequestListViewModel<WarenLagerPlatzWithMenge, WarenLagerPlatzWithMengeViewModel, IPlaetzeWithSameMhdChargeServiceRequest>
            PlatzListViewModel { get; }

        /// <summary>
        /// Gets the confirmation command.
        /// </summary>
        public RelayCommand ConfirmationCommand { get; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public RelayCommand CancelCommand { get; }

        /// <summary>
        /// Post-anyway action.
        /// </summary>
        public Action PostAnywayAction { get; set; }

        /// <summary>
        /// Gets or sets the instruction to display.
        /// </summary>
        public string Instruction
        {
            get => _instruction;
            set => Set(ref _instruction, value);
        }

        /// <summary>
        /// Sets the article whose Mhd/charge combination is shown.
        /// </summary>
        /// <param name="artikelInfo">Article information.</param>
        /// <param name="isError">Whether there is already a ware on the place for this Mhd/charge combination.</param>
        public void SetArtikel(WarenBuchungArtikelInfoWithArtikelKey artikelInfo, bool isError)
        {
            // The first title part is always the error or hint heading; charge and Mhd parts are
            // appended after it and joined with single spaces.
            List<string> components = new List<string>
            {
                LocalizationProvider.Localize(isError ? "SelectLagerPlatz_SameMhdCharge_Title_Error" : "SelectLagerPlatz_SameMhdCharge_Title_Hinweis")
            };

            // With isError true, only cancelling remains possible, because the place already holds
            // this combination.
            ConfirmationCommand.Enabled = !isError;

            // Without an article there is nothing to query, so the title gets a generic completion
            // text and the list stays hidden without a refresh.
            if (artikelInfo == null)
            {
                components.Add(LocalizationProvider.Localize("SelectLagerPlatz_SameMhdCharge_Title_CompletionDefault"));

                Title = string.Join(" ", components);
                PlatzListViewModel.IsVisible = false;
                return;
            }

            if (!string.IsNullOrEmpty(artikelInfo.Charge))
            {
                components.Add(
                    LocalizationProvider.Localize(
                        "ArtikelAufPlatz_MhdChargeCombination_Charge",
                        artikelInfo.Charge
                        )
                    );
            }

            // A default DateTime has year 1, so this check treats an unset Mhd as absent. For
            // example, charge "A12" with a default Mhd yields only the heading plus the charge
            // part.
            if (artikelInfo.Mhd.Year > 1)
            {
                string mhd = DateTimeFormatter.ToShortDate(artikelInfo.Mhd);

                components.Add(
                    LocalizationProvider.Localize(
                        "ArtikelAufPlatz_MhdChargeCombination_Mhd",
                        mhd
                        )
                    );
            }

            Title = string.Join(" ", components);
            // All three filters must be set before Refresh, because the request reads them when it
            // runs.
            PlatzListViewModel.ServiceListRequest.ArtikelId = artikelInfo.Key;
            PlatzListViewModel.ServiceListRequest.Mhd = artikelInfo.Mhd;
            PlatzListViewModel.ServiceListRequest.Charge = artikelInfo.Charge;
            PlatzListViewModel.Refresh();
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // The handler is attached on appearing and removed on disappearing, so repeated
            // appearances never stack duplicate handlers.
            PlatzListViewModel.ServiceListRequest.OnThrewException += ServiceListRequest_OnThrewException;
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            PlatzListViewModel.ServiceListRequest.OnThrewException -= ServiceListRequest_OnThrewException;
        }

        private void PostAnyway()
        {
            // The popup is closed before the action runs, so any navigation the action triggers
            // starts from the underlying page.
            PopupNavigationService.ClosePopup();
            PostAnywayAction?.Invoke();
        }

        private void ServiceListRequest_OnThrewException(Exception exception)
        {
            // This is an exact type comparison, so subclasses of NotFoundException take the else
            // branch.
            if (exception.GetType() == typeof(NotFoundException))
            {
                // The note is appended to the current instruction rather than replacing it. A null
                // Instruction becomes a leading space followed by the note.
                Instruction += " " + LocalizationProvider.Localize(
                        "SelectLagerPlatz_SameMhdCharge_Instruction_CompletionNoOtherMhdCharge"
                    );

                // No matching places means there is nothing to list, so the empty list is hidden
                // instead of shown.
                PlatzListViewModel.IsVisible = false;
            }
            else
            {
                ExceptionHandler.HandleException(exception);
            }
        }
    }
}
