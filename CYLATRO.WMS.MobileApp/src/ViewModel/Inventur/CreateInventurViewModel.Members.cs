/*
 * Builds the popup that asks for AnzahlPlatz before an Inventur is created. It keeps the
 * ICreateInventurServiceRequest and its current AnzahlPlatz, sets the localized title and button
 * texts, and adds a MengeKeyboardViewModel for typing the count. On confirm SetAnzahlPlatz runs,
 * and on cancel the popup closes.
 */
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public partial class CreateInventurViewModel
    {
        public CreateInventurViewModel(IPageViewModelParams parameters, ICreateInventurServiceRequest createInventurServiceRequest)
            : base(parameters)
        {
            // A null request fails here with ArgumentNullException, before its AnzahlPlatz is
            // read.
            _createInventurServiceRequest = createInventurServiceRequest ?? throw new System.ArgumentNullException(nameof(createInventurServiceRequest));
            // The count already set on the request is sent when nothing is entered.
            _defaultAnzahlPlatz = createInventurServiceRequest.AnzahlPlatz;

            SelectAnzahlPlatzTitel = LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Title");
            ConfirmationButtonTitle = LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Accept");
            CancelButtonTitle = LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Cancel");

            MengenEingabeViewModel = CreateSubViewModel<MengeKeyboardViewModel>();
            // A stored count of zero or less is shown as no previous quantity (null), so the
            // keyboard does not offer 0. For example, AnzahlPlatz 5 shows 5, while 0 or -1 shows
            // nothing.
            MengenEingabeViewModel.PreviousMenge = _defaultAnzahlPlatz > 0 ? _defaultAnzahlPlatz : null;
            // Subscribed only after PreviousMenge is set, so that first assignment does not reach
            // the handler.
            MengenEingabeViewModel.PropertyChanged += MengenEingabeViewModel_PropertyChanged;

            // SetAnzahlPlatz is passed together with IsSubmitAnzahlPlatzCommandButtonEnabled. The
            // cancel command gets no such check.
            ConfirmationCommand = CreateCommand(SetAnzahlPlatz, IsSubmitAnzahlPlatzCommandButtonEnabled, nameof(ConfirmationCommand));
            CancelCommand = CreateCommand(PopupNavigationService.ClosePopup, nameof(CancelCommand));
        }
    }
}
