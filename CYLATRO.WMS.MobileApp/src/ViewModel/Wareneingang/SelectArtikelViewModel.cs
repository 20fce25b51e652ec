/*
 * Drives the goods-receipt article selection screen, working against either a purchase order
 * (Bestellung) or a supplier (Lieferant), depending on the mode of the shared goods-receipt domain
 * object. The constructor builds four list sub-view models from the domain's service requests and
 * an additional-info slider that holds two of them. OnAppearing picks the pair that matches the
 * mode, sets the order or supplier key on the requests, subscribes to their events and starts the
 * loads; OnDisappearing cancels the loads and unsubscribes. Picking an open position prefills the
 * quantity, picking a stored article opens its storage location, and an unknown article number can
 * fall back to a delivery-advice package lookup.
 */
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    /// <summary>
    /// Specialises the generic article selection for order-based goods receipt, with booking info
    /// of type WarenBuchungArtikelInfoEinlagerung.
    /// </summary>
    public class SelectArtikelViewModel : Generic.SelectArtikelViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
    {
        private readonly Domain.Wareneingang.IWareneingang _wareneingang;
        private readonly IApplicationController _applicationController;

        /// <summary>
        /// The base receives a workflow mode array holding only Lieferantenbestellung in Bestellung
        /// mode, and null otherwise. The null-conditional read runs before the body's null check,
        /// so a null wareneingang reaches the base with a null mode and then throws
        /// ArgumentNullException.
        /// </summary>
        public SelectArtikelViewModel(IPageViewModelParams parameters,
                                      Domain.Wareneingang.ISelectArtikel selectArtikel,
                                      Domain.Wareneingang.IWareneingang wareneingang,
                                      IApplicationController applicationController) : base(parameters, mode: wareneingang?.Mode == Domain.Wareneingang.BestellungOrLieferantDomainMode.Bestellung ? new[] { WorkflowObjectId.Lieferantenbestellung } : null)
        {
            _wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));

            SelectArtikel = selectArtikel ?? throw new ArgumentNullException(nameof(selectArtikel));

            // Each list view model is bound to one service request owned by SelectArtikel; the
            // lists show what those requests load when OnAppearing refreshes them.
            EingelagerteArtikelDerBestellungViewModel = CreateSubViewModel<ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest>>(SelectArtikel.EingelagerteArtikelDerBestellung);
            EingelagerteArtikelDesLieferantenViewModel = CreateSubViewModel<ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest>>(SelectArtikel.EingelagerteArtikelDesLieferanten);

            OffenePositionenDerBestellungViewModel = CreateSubViewModel<ServiceRequestItemViewModelListViewModel<ArtikelFromBestellung, OffenePositionViewModel>>(SelectArtikel.OffenePositionenDerBestellung);
            OffenePositionenDesLieferantenViewModel = CreateSubViewModel<ServiceRequestItemViewModelListViewModel<ArtikelFromBestellung, OffenePositionViewModel>>(SelectArtikel.OffenePositionenDesLieferanten);

            // The slider starts with the order pair. Titles are matched to views by position: the
            // first title belongs to the stored-articles list and the second to the open-positions
            // list. That is why both ReplaceRange calls in OnAppearing keep that order.
            AdditionalInfo = CreateSubViewModel<AdditionalInfoViewModel>(null);
            AdditionalInfo.AdditionalInfoViews.Add(EingelagerteArtikelDerBestellungViewModel);
            AdditionalInfo.AdditionalInfoViews.Add(OffenePositionenDerBestellungViewModel);

            AdditionalInfo.AdditionalInfoTitle.Add(new SlideViewTitleItem(LocalizationProvider.Localize("Wareneingang_SelectArtikel_ModeEingelagerteArtikel_Title")));
            AdditionalInfo.AdditionalInfoTitle.Add(new SlideViewTitleItem(LocalizationProvider.Localize("Wareneingang_SelectArtikel_ModeOffenePositionen_Title")));

            ArtikelEingabe.RequiresTeilmengenInput = false;

            Title = LocalizationProvider.Localize("Wareneingang_SelectArtikel_Title");
            Instruction = LocalizationProvider.Localize("Wareneingang_SelectArtikel_Instruction");
            // Puts the initial input focus on the article number field of the shared article
            // entry.
            DesiredFocusIdentifier = nameof(ArtikelEingabe.ArtikelNummer);
        }

        public string Instruction { get; }

        public ServiceRequestItemViewModelListViewModel<ArtikelFromBestellung, OffenePositionViewModel> OffenePositionenDesLieferantenViewModel { get; set; }

        public ServiceRequestItemViewModelListViewModel<ArtikelFromBestellung, OffenePositionViewModel> OffenePositionenDerBestellungViewModel { get; set; }

        public ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest> EingelagerteArtikelDesLieferantenViewModel { get; set; }
        public ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest> EingelagerteArtikelDerBestellungViewModel { get; set; }

        public Domain.Wareneingang.ISelectArtikel SelectArtikel { get; }

        public AdditionalInfoViewModel AdditionalInfo { get; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Reassigned on every appearance so the article entry resolves articles against this
            // screen's domain container.
            ArtikelEingabe.LoadedArtikelContainer = SelectArtikel;
            if (_wareneingang.Mode == Domain.Wareneingang.BestellungOrLieferantDomainMode.Bestellung)
            {
                // Order mode: the slider shows the order's lists, and the key of the current order
                // is put on all three order requests before any of them is refreshed.
                AdditionalInfo.AdditionalInfoViews.ReplaceRange(new List<BaseViewModel>()
                {
                    EingelagerteArtikelDerBestellungViewModel,
                    OffenePositionenDerBestellungViewModel
                }, false);

                // Typed article numbers are looked up among the order's open positions through the
                // keyword variant of the request, not through the list request.
                ArtikelEingabe.FindArtikelServiceRequest = SelectArtikel.OffenePositionenDerBestellungMitKeyword;
                SelectArtikel.OffenePositionenDerBestellung.BestellungId = _wareneingang.Bestellung.Key;
                SelectArtikel.OffenePositionenDerBestellungMitKeyword.BestellungId = _wareneingang.Bestellung.Key;
                SelectArtikel.LieferAvisPaketeDerBestellung.BestellungId = _wareneingang.Bestellung.Key;
            }
            else
            {
                // Supplier mode mirrors the order branch and uses the supplier key instead.
                AdditionalInfo.AdditionalInfoViews.ReplaceRange(new List<BaseViewModel>
                {
                    EingelagerteArtikelDesLieferantenViewModel,
                    OffenePositionenDesLieferantenViewModel
                }, false);

                ArtikelEingabe.FindArtikelServiceRequest = SelectArtikel.OffenePositionenDesLieferantenMitKeyword;
                SelectArtikel.OffenePositionenDesLieferanten.LieferantId = _wareneingang.Lieferant.Key;
                SelectArtikel.OffenePositionenDesLieferantenMitKeyword.LieferantId = _wareneingang.Lieferant.Key;
                SelectArtikel.LieferAvisPaketeDesLieferanten.LieferantId = _wareneingang.Lieferant.Key;
            }

            // Handlers for both modes are attached whatever the mode, but only one mode's requests
            // are refreshed below. OnDisappearing removes every handler added here, so repeated
            // appearances do not stack them.
            SelectArtikel.OffenePositionenDerBestellung.OnThrewException += HandleOffenePositionenException;
            SelectArtikel.OffenePositionenDesLieferanten.OnThrewException += HandleOffenePositionenException;


            OffenePositionenDerBestellungViewModel.OnSelectedItemChanged += OffenePositionenViewModel_OnSelectedItemChanged;
            OffenePositionenDesLieferantenViewModel.OnSelectedItemChanged += OffenePositionenDesLieferantenViewModel_OnSelectedItemChanged;

            SelectArtikel.EingelagerteArtikelDerBestellung.OnThrewException += HandleEingelagerteArtikelException;
            SelectArtikel.EingelagerteArtikelDesLieferanten.OnThrewException += HandleEingelagerteArtikelException;

            SelectArtikel.LieferAvisPaketeDerBestellung.OnSucceeded += FindLieferAvisPaketDerBestellung_OnSucceeded;
            SelectArtikel.LieferAvisPaketeDesLieferanten.OnSucceeded += FindLieferAvisPaketDesLieferanten_OnSucceeded;
            SelectArtikel.LieferAvisPaketeDerBestellung.OnThrewException += FindLieferAvisPaket_OnThrewException;
            SelectArtikel.LieferAvisPaketeDesLieferanten.OnThrewException += FindLieferAvisPaket_OnThrewException;

            // The keys were set above, so the refresh runs filtered to the current order or
            // supplier. SearchKeyword is cleared so the list is not still filtered by an earlier
            // keyword.
            if (_wareneingang.Mode == Domain.Wareneingang.BestellungOrLieferantDomainMode.Bestellung)
            {
                SelectArtikel.OffenePositionenDerBestellung.SearchKeyword = null;
                SelectArtikel.OffenePositionenDerBestellung.Refresh();
                SelectArtikel.EingelagerteArtikelDerBestellung.BestellungId = _wareneingang.Bestellung.Key;
                SelectArtikel.EingelagerteArtikelDerBestellung.Refresh();
            }
            else
            {
                SelectArtikel.OffenePositionenDesLieferanten.SearchKeyword = null;
                SelectArtikel.OffenePositionenDesLieferanten.Refresh();
                SelectArtikel.EingelagerteArtikelDesLieferanten.LieferantId = _wareneingang.Lieferant.Key;
                SelectArtikel.EingelagerteArtikelDesLieferanten.Refresh();
            }

            // Selecting an entry inside a stored-article group opens that article's storage
            // location through OnEinlagerungInfoSelected.
            EingelagerteArtikelDerBestellungViewModel.OnSelectedChildItemChanged += EingelagerteArtikelDerBestellungViewModel_OnSelectedItemChanged;
            EingelagerteArtikelDesLieferantenViewModel.OnSelectedChildItemChanged += EingelagerteArtikelDesLieferantenViewModel_OnSelectedItemChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            // Cancels the four list loads for both modes, whichever mode was active, and then
            // detaches everything attached in OnAppearing.
            base.OnDisappearing(isPopped);
            SelectArtikel.OffenePositionenDerBestellung.OnThrewException -= HandleOffenePositionenException;
            SelectArtikel.OffenePositionenDesLieferanten.OnThrewException -= HandleOffenePositionenException;

            OffenePositionenDerBestellungViewModel.OnSelectedItemChanged -= OffenePositionenViewModel_OnSelectedItemChanged;
            OffenePositionenDesLieferantenViewModel.OnSelectedItemChanged -= OffenePositionenDesLieferantenViewModel_OnSelectedItemChanged;
            SelectArtikel.OffenePositionenDerBestellung.Cancel();
            SelectArtikel.EingelagerteArtikelDerBestellung.Cancel();
            SelectArtikel.OffenePositionenDesLieferanten.Cancel();
            SelectArtikel.EingelagerteArtikelDesLieferanten.Cancel();

            SelectArtikel.EingelagerteArtikelDerBestellung.OnThrewException -= HandleEingelagerteArtikelException;
            SelectArtikel.EingelagerteArtikelDesLieferanten.OnThrewException -= HandleEingelagerteArtikelException;

            EingelagerteArtikelDerBestellungViewModel.OnSelectedChildItemChanged -= EingelagerteArtikelDerBestellungViewModel_OnSelectedItemChanged;
            EingelagerteArtikelDesLieferantenViewModel.OnSelectedChildItemChanged -= EingelagerteArtikelDesLieferantenViewModel_OnSelectedItemChanged;

            SelectArtikel.LieferAvisPaketeDerBestellung.OnSucceeded -= FindLieferAvisPaketDerBestellung_OnSucceeded;
            SelectArtikel.LieferAvisPaketeDesLieferanten.OnSucceeded -= FindLieferAvisPaketDesLieferanten_OnSucceeded;
            SelectArtikel.LieferAvisPaketeDerBestellung.OnThrewException -= FindLieferAvisPaket_OnThrewException;
            SelectArtikel.LieferAvisPaketeDesLieferanten.OnThrewException -= FindLieferAvisPaket_OnThrewException;
        }

        /// <summary>
        /// Returns the domain's current order for any workflow object id asked for.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) => _wareneingang.Bestellung;

        /// <summary>
        /// A completed article entry is handed to the domain as its first article. The domain
        /// drives whatever follows from there.
        /// </summary>
        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> buchungArtikel)
        {
            _wareneingang.SetFirstArtikel(buchungArtikel);
        }

        /// <summary>
        /// If the server supports the Lieferavis feature, an article number that was not found is
        /// reused as the query for delivery-advice packages of the current order or supplier. The
        /// outcome then arrives through the OnSucceeded and OnThrewException handlers. Without the
        /// feature, the base class reports the miss.
        /// </summary>
        protected override void ArtikelEingabe_OnNotFoundException(NotFoundException e)
        {
            if (UserStateViewModel.UserState.CanServerSupportFeature(FeatureFlags.Lieferavis))
            {
                if (_wareneingang.Mode == Domain.Wareneingang.BestellungOrLieferantDomainMode.Bestellung)
                {
                    SelectArtikel.LieferAvisPaketeDerBestellung.Query = ArtikelEingabe.ArtikelNummer;
                    SelectArtikel.LieferAvisPaketeDerBestellung.Refresh();
                }
                else
                {
                    SelectArtikel.LieferAvisPaketeDesLieferanten.Query = ArtikelEingabe.ArtikelNummer;
                    SelectArtikel.LieferAvisPaketeDesLieferanten.Refresh();
                }
            }
            else
            {
                base.ArtikelEingabe_OnNotFoundException(e);
            }
        }

        /// <summary>
        /// Every error from the package lookup goes to the general handler, NotFoundException
        /// included, unlike the list handlers below.
        /// </summary>
        private void FindLieferAvisPaket_OnThrewException(Exception e)
        {
            ExceptionHandler.HandleException(e);
        }

        /// <summary>
        /// Both success handlers read the result list of the request that fired and share one
        /// evaluation.
        /// </summary>
        private void FindLieferAvisPaketDerBestellung_OnSucceeded()
        {
            ContinueWithLieferAvisPaketResult(SelectArtikel.LieferAvisPaketeDerBestellung.ResultList);
        }

        private void FindLieferAvisPaketDesLieferanten_OnSucceeded()
        {
            ContinueWithLieferAvisPaketResult(SelectArtikel.LieferAvisPaketeDesLieferanten.ResultList);
        }

        /// <summary>
        /// More than one package is ambiguous: an audio error message is broadcast and the domain
        /// is left unchanged. Exactly one package becomes the domain's LieferAvisPaket. An empty
        /// list sets it to null through FirstOrDefault.
        /// </summary>
        private void ContinueWithLieferAvisPaketResult(IList<LieferAvisPaket> result)
        {
            if (result.Count > 1)
            {
                var message = LocalizationProvider.Localize("Wareneingang_SelectArtikel_LieferAvisPaketNichtEindeutig_Message");
                TextBroadcastService.Broadcast(TextBroadcastType.AudioError, message);
                return;
            }
            _wareneingang.LieferAvisPaket = result.FirstOrDefault();
        }

        /// <summary>
        /// Both open-position lists route to OnSelectArtikel. A cleared selection passes null,
        /// which is ignored there.
        /// </summary>
        void OffenePositionenViewModel_OnSelectedItemChanged(OffenePositionViewModel selectedItem)
        {
            OnSelectArtikel(selectedItem?.Artikel);
        }

        void OffenePositionenDesLieferantenViewModel_OnSelectedItemChanged(OffenePositionViewModel selectedItem)
        {
            OnSelectArtikel(selectedItem?.Artikel);
        }

        /// <summary>
        /// The exact type is compared, so only a plain NotFoundException is swallowed: an empty
        /// stored-articles result is not treated as an error. A subclass of NotFoundException still
        /// reaches the general handler.
        /// </summary>
        void HandleEingelagerteArtikelException(Exception e)
        {
            if (e.GetType() != typeof(NotFoundException))
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// A plain NotFoundException from an open-positions load means nothing is open for the
        /// order or supplier. The user is asked whether to close it instead of being shown an
        /// error. Other exceptions, including subclasses, go to the general handler.
        /// </summary>
        void HandleOffenePositionenException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                ShowAbgeschlossenAlert();
                return;
            }
            ExceptionHandler.HandleException(e);
        }

        void ShowAbgeschlossenAlert()
        {
            // Only the positive button has an action, and it tells the domain to mark the order or
            // supplier as completed. The negative button just closes the alert.
            AlertService.DisplayAlert(
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Title"),
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Message"),
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Positive_Button"),
                new Action(() => _wareneingang.BestellungOrLieferantAbgeschlossen()),
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Negative_Button"));
        }

        /// <summary>
        /// The suggested quantity is what is still outstanding. For example, Menge 10 and
        /// MengeGeliefert 4 give 6. The value is not clamped, so 3 minus 5 passes on -2.
        /// </summary>
        void OnSelectArtikel(ArtikelFromBestellung artikel)
        {
            if (artikel == null)
            {
                return;
            }

            var vorgegebeneMenge = artikel.Menge - artikel.MengeGeliefert;
            // With the IstWareingangOhneScan option, the whole entry is prefilled from the article
            // with Stueckzahl set to the outstanding quantity. If any link in the option chain is
            // null, or the option is false, only the quantity is adjusted according to the entry's
            // mode.
            if (UserStateViewModel?.UserState?.Options?.IstWareingangOhneScan == true)
            {
                ArtikelEingabe.SetValuesFromBuchungArtikel(
                    new WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>(
                        artikel,
                        new WarenBuchungArtikelInfoEinlagerung
                        {
                            Stueckzahl = vorgegebeneMenge
                        }
                    ),
                    false,
                    setMenge: true
                );
            }
            else
            {
                ArtikelEingabe.AdjustMengeAccordingToMode(vorgegebeneMenge, 0);
            }
        }

        void EingelagerteArtikelDesLieferantenViewModel_OnSelectedItemChanged(ArtikelEinlagerungInfoViewModel viewModel)
        {
            OnEinlagerungInfoSelected(viewModel?.EinlagerungInfo);
        }

        void EingelagerteArtikelDerBestellungViewModel_OnSelectedItemChanged(ArtikelEinlagerungInfoViewModel viewModel)
        {
            OnEinlagerungInfoSelected(viewModel?.EinlagerungInfo);
        }

        /// <summary>
        /// Opens the storage location together with the article. Nothing happens when the info, its
        /// article or the article's storage location is missing.
        /// </summary>
        void OnEinlagerungInfoSelected(ArtikelEinlagerungInfo einlagerungInfo)
        {
            var warenLagerPlatz = einlagerungInfo?.Artikel?.GetWarenLagerPlatz();
            if (warenLagerPlatz == null)
            {
                return;
            }

            _applicationController.ShowLagerPlatzMitArtikelInformationen(warenLagerPlatz, einlagerungInfo.Artikel);
        }
    }
}
