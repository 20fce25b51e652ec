/*
 * Batch-picking variant of the pickliste selection page, built on the shared
 * Kommissionierung.SelectPicklisteViewModel. Typed text or a tapped list entry starts a pickliste
 * through the Sammelkommissionierung domain object. If the by-number start fails with
 * NotFoundException, the same text is reused as an order number to fetch pickliste templates. A
 * single template is created at once, while several are offered in an action sheet; the created
 * pickliste's PickDaten are then stored on the domain. The page also shows the last picked
 * pickliste number, hides the create button without the matching right, and guards deletion with
 * owner and picked-quantity checks. All handlers are attached in OnAppearing and detached in
 * OnDisappearing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Resx;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using PicklisteViewModel = CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung.PicklisteViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung
{
    public partial class SelectPicklisteViewModel : Kommissionierung.SelectPicklisteViewModel
    {
        /// <summary>
        /// The open-picklists request is passed to the base class. The template and creation
        /// requests and the domain object are checked for null here and throw ArgumentNullException
        /// if missing.
        /// </summary>
        public SelectPicklisteViewModel(IPageViewModelParams parameters,
            ISammelkommissionierung sammelkommissionierung,
            IGetPicklistenStatusOffenServiceRequest getPicklistenStatusOffenServiceRequest,
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest,
            IApplicationInfo applicationInfo)
             : base(parameters, getPicklistenStatusOffenServiceRequest, applicationInfo)
        {
            _getPicklistenVorlagenServiceRequest = getPicklistenVorlagenServiceRequest ?? throw new ArgumentNullException(nameof(getPicklistenVorlagenServiceRequest));
            _createPicklisteServiceRequest = createPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(createPicklisteServiceRequest));

            Sammelkommissionierung = sammelkommissionierung ?? throw new ArgumentNullException(nameof(sammelkommissionierung));
            Title = LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Title));
            Instruction = LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Instruction));
            PlaceholderText = LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Placeholder));
            SubmitButtonText = LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Submit_Button_Title));
            DeletePicklisteTitle = LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Delete_Button_Title));

            // The create command is bound straight to the domain's CreatePickliste method, so this
            // view model adds no checks of its own to that action.
            CreatePicklisteCommand = CreateCommand(Sammelkommissionierung.CreatePickliste);
            DeletePicklisteCommand = CreateCommand(DeletePickliste, CanDeletePickliste);
        }

        public string LatestPick
        {
            get => _latestPick;
            set => Set(ref _latestPick, value);
        }

        public bool IsCreateButtonVisible
        {
            get => _isCreateButtonVisible;
            set => Set(ref _isCreateButtonVisible, value);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // State is reset only when neither a popup nor an action sheet is open. Reappearing
            // around the template action sheet shown in
            // GetPicklistenVorlagenServiceRequestOnOnSucceeded therefore keeps the current
            // settings and PickDaten.
            if (!PopupNavigationService.IsDisplayingPopup() && !ActionSheetService.IsDisplayingActionSheet)
            {
                Sammelkommissionierung.ResetPicklistenSettings();
                Sammelkommissionierung.PickDaten = null;
            }

            // Every subscription below has a matching removal in OnDisappearing; an unmatched one
            // would run its handler once more for each later appearance.
            Sammelkommissionierung.PropertyChanged += Sammelkommissionierung_PropertyChanged;
            Sammelkommissionierung.StartPicklisteByIdServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            Sammelkommissionierung.StartPicklisteByNumberServiceRequest.OnThrewException += StartPicklisteByNumber_OnThrewException;
            _getPicklistenVorlagenServiceRequest.OnSucceeded += GetPicklistenVorlagenServiceRequestOnOnSucceeded;
            _getPicklistenVorlagenServiceRequest.OnThrewException += GetPicklistenVorlagenServiceRequestOnOnThrewException;
            _getPicklistenVorlagenServiceRequest.OnIsRefreshingChanged += GetPicklistenVorlagenServiceRequest_OnIsRefreshingChanged;

            _createPicklisteServiceRequest.OnSucceeded += CreatePickliste_OnSucceeded;
            _createPicklisteServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            _createPicklisteServiceRequest.OnIsRefreshingChanged += CreatePicklisteServiceRequest_OnIsRefreshingChanged;
            // A missing user state or user gives false through the null-conditional chain, which
            // hides the create button.
            IsCreateButtonVisible = UserStateViewModel?.UserState?.HasRight(MobileRechtKey.SammelkommissionierungPicklisteAnlegen) ?? false;

            // Sets the label once on appearing; later changes arrive through
            // Sammelkommissionierung_PropertyChanged.
            UpdateLatestPick();

        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            Sammelkommissionierung.PropertyChanged -= Sammelkommissionierung_PropertyChanged;
            Sammelkommissionierung.StartPicklisteByIdServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            Sammelkommissionierung.StartPicklisteByNumberServiceRequest.OnThrewException -= StartPicklisteByNumber_OnThrewException;

            // Each request is cancelled before its handlers are removed.
            _getPicklistenVorlagenServiceRequest.Cancel();
            _getPicklistenVorlagenServiceRequest.OnSucceeded -= GetPicklistenVorlagenServiceRequestOnOnSucceeded;
            _getPicklistenVorlagenServiceRequest.OnThrewException -= GetPicklistenVorlagenServiceRequestOnOnThrewException;
            _getPicklistenVorlagenServiceRequest.OnIsRefreshingChanged -= GetPicklistenVorlagenServiceRequest_OnIsRefreshingChanged;

            _createPicklisteServiceRequest.Cancel();
            _createPicklisteServiceRequest.OnSucceeded -= CreatePickliste_OnSucceeded;
            _createPicklisteServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            _createPicklisteServiceRequest.OnIsRefreshingChanged -= CreatePicklisteServiceRequest_OnIsRefreshingChanged;

        }

        /// <summary>
        /// Entered text goes to the domain's StartPickliste. A NotFoundException from the by-number
        /// request then triggers the template lookup in StartPicklisteByNumber_OnThrewException.
        /// </summary>
        protected override void SubmitSearchText(string text)
        {
            Sammelkommissionierung.StartPickliste(text);
        }

        /// <summary>
        /// The server feature flag picks the start method: a server that supports
        /// PicklistenStartenEindeutig gets the pickliste's Key, any other gets its PicklisteNr.
        /// </summary>
        protected override void Picklisten_OnSelectedItemChanged(PicklisteViewModel picklisteViewModel)
        {
            base.Picklisten_OnSelectedItemChanged(picklisteViewModel);

            if (picklisteViewModel is not null)
            {
                if (UserStateViewModel.UserState.CanServerSupportFeature(FeatureFlags.PicklistenStartenEindeutig))
                {
                    Sammelkommissionierung.StartPickliste(picklisteViewModel.Pickliste.Key);
                }
                else
                {
                    Sammelkommissionierung.StartPickliste(picklisteViewModel.Pickliste.PicklisteNr);
                }
            }
        }

        /// <summary>
        /// The PickDaten assignment goes through the IPickDomain interface view of the domain
        /// object.
        /// </summary>
        private void SetPickDaten(PickDaten pickDaten)
        {
            (Sammelkommissionierung as IPickDomain).PickDaten = pickDaten;
        }

        /// <summary>
        /// Only an exception of exactly NotFoundException starts the fallback. The current
        /// SearchText becomes the order number for the template lookup, e.g. an unknown "4711" is
        /// retried as BestellNummer "4711".
        /// </summary>
        private void StartPicklisteByNumber_OnThrewException(Exception exception)
        {
            if (exception.GetType() == typeof(NotFoundException))
            {
                _getPicklistenVorlagenServiceRequest.BestellNummer = SearchText;
                _getPicklistenVorlagenServiceRequest.Refresh();
                return;
            }

            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// The same exact-type check here means a missing template gives only a broadcast message;
        /// any other error goes to the general handler.
        /// </summary>
        private void GetPicklistenVorlagenServiceRequestOnOnThrewException(Exception exception)
        {
            if (exception.GetType() == typeof(NotFoundException))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Normal, LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Vorlage_Not_Found)));
                return;
            }

            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// Results are dropped if the search text changed after the request was sent. For example,
        /// if "4711" was looked up and the field now reads "4712", the comparison fails and nothing
        /// is created.
        /// </summary>
        private void GetPicklistenVorlagenServiceRequestOnOnSucceeded()
        {
            if (_getPicklistenVorlagenServiceRequest.BestellNummer == null || _getPicklistenVorlagenServiceRequest.BestellNummer != SearchText)
            {
                return;
            }

            var resultList = _getPicklistenVorlagenServiceRequest.ResultList;

            // A single template skips the action sheet and is created at once.
            if (resultList.Count == 1)
            {
                var vorlage = resultList.First();
                CreatePickliste(vorlage);

                return;
            }

            // With zero or several templates the action sheet is shown. With zero, it holds only
            // the cancel button.
            var actionSheetButtons = new List<ActionSheetButton>();

            foreach (var vorlage in resultList)
            {
                // Since C# 5 each foreach iteration has its own vorlage variable, so each button's
                // lambda creates its own template.
                actionSheetButtons.Add(new ActionSheetButton(vorlage.Name, () =>
                {
                    CreatePickliste(vorlage);
                }));
            }

            ActionSheetService.DisplayActionSheet(
                LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Select_Vorlage)),
                new ActionSheetButton(LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Select_Vorlage_Cancel))),
                null,
                actionSheetButtons.ToArray());
        }

        private void GetPicklistenVorlagenServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, PicklistenVorlagenDialogId);
        }

        /// <summary>
        /// The template's Key and AuftragKey become the creation request's parameters. The result
        /// is stored by CreatePickliste_OnSucceeded.
        /// </summary>
        private void CreatePickliste(PicklistenVorlage vorlage)
        {
            _createPicklisteServiceRequest.PicklistenVorlageId = vorlage.Key;
            _createPicklisteServiceRequest.AuftragId = vorlage.AuftragKey;
            _createPicklisteServiceRequest.Refresh();
        }

        private void Sammelkommissionierung_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to LastPickedPicklistenNr refresh the label; all other domain property
            // changes are ignored.
            if (e.PropertyName.Equals(nameof(Sammelkommissionierung.LastPickedPicklistenNr)))
            {
                UpdateLatestPick();
            }
        }

        /// <summary>
        /// A null number leaves LatestPick unchanged, so the last shown text stays until a new
        /// number arrives.
        /// </summary>
        private void UpdateLatestPick()
        {
            if (Sammelkommissionierung?.LastPickedPicklistenNr != null)
            {
                LatestPick = LocalizationProvider.Localize(nameof(LocalizationKeys.Sammelkommissionierung_SelectPickliste_Latest_Pick), Sammelkommissionierung.LastPickedPicklistenNr);
            }
        }

        /// <summary>
        /// The created pickliste's data becomes the domain's PickDaten through SetPickDaten.
        /// </summary>
        private void CreatePickliste_OnSucceeded()
        {
            SetPickDaten(_createPicklisteServiceRequest.Result);
        }

        private void CreatePicklisteServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, CreatePicklisteProgressDialogId);
        }

        /// <summary>
        /// Both right keys are passed to HasRight; how they are combined is decided there.
        /// </summary>
        private bool CanDeletePickliste()
        {
            return UserStateViewModel.UserState.HasRight(MobileRechtKey.SammelkommissionierungPicklisteLoeschen, MobileRechtKey.PacktischSammelkommissionierungPicklisteLoeschen);
        }

        /// <summary>
        /// A pickliste held by another user is refused with an alert that names that user. One held
        /// by the current user or by no one goes on to the picked-quantity check, where any amount
        /// above 0 blocks deletion. Only the confirmation's accept callback deletes, and the alert
        /// shows the list entry's Id.
        /// </summary>
        private void DeletePickliste(object obj)
        {
            if (obj is PicklisteViewModel picklisteViewModel)
            {
                if (picklisteViewModel.Pickliste.ActiveUser is not null)
                {
                    if (picklisteViewModel.Pickliste.ActiveUser.Key != UserStateViewModel.UserState.UserKey)
                    {
                        AlertService.DisplayAlert(LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_Title)),
                                                  LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_OtherUser_Message), picklisteViewModel.Pickliste.ActiveUser.Name),
                                                  LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_OK)));

                        return;
                    }
                }
                if (picklisteViewModel.Pickliste.ArtikelMengeGepickt > 0)
                {
                    AlertService.DisplayAlert(LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_Title)),
                                              LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_SameUser_Message)),
                                              LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_CantDeletePicklisteAlert_OK)));

                    return;
                }
                AlertService.DisplayAlert(LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Title)),
                                          LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Message), picklisteViewModel.Id),
                                          LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Accept)),
                                          () => { Sammelkommissionierung.DeletePickliste(picklisteViewModel.Pickliste); },
                                          LocalizationProvider.Localize(nameof(LocalizationKeys.Kommissionierung_DeletePicklisteAlert_Cancel)));
            }
        }
    }
}
