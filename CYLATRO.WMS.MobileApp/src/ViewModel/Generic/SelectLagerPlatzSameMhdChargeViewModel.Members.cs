/*
 * Constructor of a popup view model. It sets localized texts for the confirm and cancel buttons
 * and creates a list sub view model of WarenLagerPlatzWithMenge items, filled by
 * IPlaetzeWithSameMhdChargeServiceRequest. It then wires the two commands.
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
    public partial class SelectLagerPlatzSameMhdChargeViewModel
    {
        public SelectLagerPlatzSameMhdChargeViewModel(IPageViewModelParams parameters)
            : base(parameters)
        {
            // These keys are passed as string literals, not as Resource constants, so the compiler
            // does not check them against a member name.
            ConfirmationButtonTitle = LocalizationProvider.Localize("CheckLagerPlatz_ConfirmationButton_Title");
            CancelButtonTitle = LocalizationProvider.Localize("CheckLagerPlatz_CancelButton_Title");

            // The third type argument decides which request fills the list, and
            // WarenLagerPlatzWithMengeViewModel wraps each row. Changing either type changes what
            // the popup shows.
            PlatzListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<WarenLagerPlatzWithMenge, WarenLagerPlatzWithMengeViewModel, IPlaetzeWithSameMhdChargeServiceRequest>>();

            // Confirming books anyway; cancelling only closes the popup.
            ConfirmationCommand = CreateCommand(PostAnyway, nameof(ConfirmationCommand));
            // ClosePopup is passed as a method group, so the command calls the popup service
            // directly with no handler of its own.
            CancelCommand = CreateCommand(PopupNavigationService.ClosePopup, nameof(CancelCommand));
        }
    }
}
