/*
 * Lets the user choose a picking wagon for rolling picking, either by typing a wagon id into the
 * search field or by tapping an entry in a list that is reloaded each time the page appears. Both
 * paths end in ContinueWithPickwagen, which stores the chosen wagon on the shared
 * RollendeKommissionierung domain object. Event handlers are attached in OnAppearing and detached
 * in OnDisappearing, so the two methods must keep the same set of subscriptions. A delete command,
 * gated by a user right, removes the pickliste on a wagon after checks and a confirmation alert.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Resx;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public partial class SelectPickwagenViewModel : SearchPageViewModel
    {
        /// <summary>
        /// Each dependency is checked for null and throws ArgumentNullException at once, so a
        /// missing registration fails here rather than on first use.
        /// </summary>
        public SelectPickwagenViewModel(IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IGetKommissionierwagenServiceRequest getKommissionierwagenServiceRequest,
            IApplicationInfo applicationInfo)
            : base(parameters, applicationInfo)
        {
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));
            _getKommissionierwagenServiceRequest = getKommissionierwagenServiceRequest ?? throw new ArgumentNullException(nameof(getKommissionierwagenServiceRequest));

            // The list view model runs its own IGetAllKommissionierwagenServiceRequest and wraps
            // each Kommissionierwagen in a PickwagenItemViewModel row.
            PickwagenListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Kommissionierwagen, PickwagenItemViewModel, IGetAllKommissionierwagenServiceRequest>>();
            Title = LocalizationProvider.Localize(nameof(LocalizationKeys.RollendeKommissionierung_SelectPickwagen_Title));
            Instruction = LocalizationProvider.Localize(nameof(LocalizationKeys.RollendeKommissionierung_SelectPickwagen_Instruction));
            PlaceholderText = LocalizationProvider.Localize(nameof(LocalizationKeys.RollendeKommissionierung_SelectPickwagen_PickwagenId));
            SubmitButtonText = LocalizationProvider.Localize(nameof(LocalizationKeys.RollendeKommissionierung_SelectPickwagen_Submit_Button_Title));
            DeletePicklisteTitle = LocalizationProvider.Localize(nameof(LocalizationKeys.RollendeKommissionierung_SelectPickliste_Delete_Button_Title));
            // CanDeletePickliste is the command's can-execute check, so the delete action is tied
            // to the user's right.
            DeletePicklisteCommand = CreateCommand(DeletePickliste, CanDeletePickliste);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Shared domain state is cleared only when no alert is open, so a reappearance while
            // an alert is showing keeps the current pickliste settings, PickDaten and wagon.
            if (!AlertService.IsDisplayingAlert)
            {
                RollendeKommissionierung.ResetPicklistenSettings();
                RollendeKommissionierung.PickDaten = null;
                RollendeKommissionierung.Kommissionierwagen = null;
            }

            // Handlers are added on every appearance; without the matching removals in
            // OnDisappearing, a second appearance would attach them twice and each result would be
            // handled twice.
            _getKommissionierwagenServiceRequest.OnIsRefreshingChanged += GetKommissionierwagen_OnIsRefreshingChanged;
            _getKommissionierwagenServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            _getKommissionierwagenServiceRequest.OnSucceeded += GetKommissionierwagen_OnSucceeded;

            PickwagenListViewModel.ServiceRequest.OnThrewException += PickwagenListViewModel_OnThrewException;
            PickwagenListViewModel.OnSelectedItemChanged += PickwagenListViewModel_OnSelectedItemChanged;
            // Reloads the wagon list on every appearance, so the list reflects the server's
            // current state.
            PickwagenListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // In-flight requests are cancelled before their handlers are detached.
            _getKommissionierwagenServiceRequest.Cancel();
            _getKommissionierwagenServiceRequest.OnIsRefreshingChanged -= GetKommissionierwagen_OnIsRefreshingChanged;
            _getKommissionierwagenServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            _getKommissionierwagenServiceRequest.OnSucceeded -= GetKommissionierwagen_OnSucceeded;
            PickwagenListViewModel.Cancel();
            PickwagenListViewModel.ServiceRequest.OnThrewException -= PickwagenListViewModel_OnThrewException;
            PickwagenListViewModel.OnSelectedItemChanged -= PickwagenListViewModel_OnSelectedItemChanged;
        }

        /// <summary>
        /// Search text is used unchanged as the wagon id, e.g. typing "W12" sets
        /// KommissionierwagenId to "W12" and starts the request, whose result arrives in
        /// GetKommissionierwagen_OnSucceeded.
        /// </summary>
        protected override void SubmitSearchText(string text)
        {
            _getKommissionierwagenServiceRequest.KommissionierwagenId = text;
            _getKommissionierwagenServiceRequest.Refresh();
        }

        /// <summary>
        /// Null selections are ignored. After a wagon is handed on, the list selection is cleared.
        /// </summary>
        private void PickwagenListViewModel_OnSelectedItemChanged(PickwagenItemViewModel selectedItem)
        {
            if (selectedItem is null)
            {
                return;
            }

            ContinueWithPickwagen(selectedItem.Kommissionierwagen);
            PickwagenListViewModel.SelectedItem = null;
        }

        private void GetKommissionierwagen_OnSucceeded()
        {
            var kommissionierwagen = _getKommissionierwagenServiceRequest.Result;
            ContinueWithPickwagen(kommissionierwagen);
        }

        /// <summary>
        /// Only an exception of exactly NotFoundException leads to the "no wagon" broadcast
        /// message; subclasses fail the GetType comparison and go to the general handler with all
        /// other errors.
        /// </summary>
        private void PickwagenListViewModel_OnThrewException(Exception obj)
        {
            if (obj.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Normal, LocalizationProvider.Localize(nameof(LocalizationKeys.RollendeKommissionierung_SelectPickwagen_NoPickwagen)));
                return;
            }

            ExceptionHandler.HandleException(obj);
        }

        /// <summary>
        /// Single meeting point for the list path and the id path: both hand their wagon to the
        /// shared domain object here.
        /// </summary>
        private void ContinueWithPickwagen(Kommissionierwagen kommissionierwagen)
        {
            RollendeKommissionierung.Kommissionierwagen = kommissionierwagen;
        }

        /// <summary>
        /// Show and Dismiss use the same dialog id, so the dialog opened when refreshing starts is
        /// the one closed when it ends.
        /// </summary>
        private void GetKommissionierwagen_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(GetKommissionierwagenProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(GetKommissionierwagenProgressDialogId);
            }
        }

        /// <summary>
        /// Only the user's right is checked here. Per-wagon conditions are checked inside
        /// DeletePickliste.
        /// </summary>
        private bool CanDeletePickliste()
        {
            return UserStateViewModel.UserState.HasRight(MobileRechtKey.RollendeKommissionierungPicklisteLoeschen);
        }

        /// <summary>
        /// Arguments that are not a PickwagenItemViewModel are ignored. A wagon not in progress
        /// gets a "no pickliste" alert. A wagon with any picked quantity is refused, e.g.
        /// ArtikelMengeGepickt 3 blocks deletion while 0 goes on. Only the confirmation alert's
        /// accept callback calls the domain's DeletePickliste.
        /// </summary>
        private void DeletePickliste(object obj)
        {
            if (obj is PickwagenItemViewModel pickwagenItemViewModel)
            {
                if (!pickwagenItemViewModel.IsInBearbeitung)
                {
                    AlertService.DisplayAlert(LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_NoPicklisteAlert_Title)),
                                              LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_NoPicklisteAlert_Message)),
                                              LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_NoPicklisteAlert_OK)));

                    return;
                }
                if (pickwagenItemViewModel.Kommissionierwagen.ArtikelMengeGepickt > 0)
                {
                    AlertService.DisplayAlert(LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_Title)),
                                              LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_SameUser_Message)),
                                              LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_OK)));

                    return;
                }
                AlertService.DisplayAlert(LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Title)),
                                          LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_RoKo_Message), pickwagenItemViewModel.Kommissionierwagen.Name),
                                          LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Accept)),
                                          () => { RollendeKommissionierung.DeletePickliste(pickwagenItemViewModel.Kommissionierwagen); },
                                          LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Cancel)));
            }
        }
    }
}
