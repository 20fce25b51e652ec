/*
 * Runs the article-selection step of a free goods receipt. The user enters or scans an article for
 * the supplier held in the shared IFreierWareneingang, and the result goes back through
 * SetFirstArtikel. A side list of articles already put away is loaded only when there is no
 * supplier (key 0) or there is an order, and its load result decides whether the complete button
 * shows. Handlers are attached in OnAppearing and detached in OnDisappearing, so these calls must
 * come in pairs. The complete command either asks whether to finish the order fully or partially,
 * or goes back to supplier selection.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class SelectArtikelViewModel : SelectArtikelViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        #region Fields

        /// <summary>
        /// Article lookup used by ArtikelEingabe; its LieferantKey is set to the current supplier
        /// on each appearance.
        /// </summary>
        private readonly IFindLieferantenArtikelServiceRequest _findLieferantenArtikelServiceRequest;
        private readonly IApplicationController _applicationController;
        /// <summary>
        /// Backing fields for the bindable complete-button text and visibility.
        /// </summary>
        private string _completeButtonText;
        private bool _isCompleteButtonVisible;

        #endregion Fields

        #region Constructors

        public SelectArtikelViewModel(IPageViewModelParams parameters,
                                      IFreierWareneingang wareneingang,
                                      IFindLieferantenArtikelServiceRequest findLieferantenArtikelServiceRequest,
                                      IApplicationController applicationController) : base(parameters)
        {
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            _findLieferantenArtikelServiceRequest = findLieferantenArtikelServiceRequest ?? throw new ArgumentNullException(nameof(findLieferantenArtikelServiceRequest));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));

            // Teilmengen input is required only when the supplier key is exactly 0. A null
            // supplier gives null == 0, which is false. The rule is set again in OnAppearing
            // because the supplier can change after construction.
            ArtikelEingabe.RequiresTeilmengenInput = Wareneingang.Lieferant?.Key == 0;
            ArtikelEingabe.FindArtikelServiceRequest = _findLieferantenArtikelServiceRequest;

            Title = LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_Title");
            // Created without a parameter; its request's BestellungId is set in OnAppearing right
            // before each refresh.
            EingelagerteArtikelViewModel = CreateSubViewModel<ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelDerBestellungServiceRequest>>(null);

            CompleteCommand = CreateCommand(Complete);
        }

        #endregion Constructors

        #region Properties

        public IFreierWareneingang Wareneingang { get; }

        public ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelDerBestellungServiceRequest> EingelagerteArtikelViewModel { get; set; }

        public RelayCommand CompleteCommand { get; }

        public string CompleteButtonText
        {
            get => _completeButtonText;
            private set => Set(ref _completeButtonText, value);
        }

        public bool IsCompleteButtonVisible
        {
            get => _isCompleteButtonVisible;
            set => Set(ref _isCompleteButtonVisible, value);
        }

        /// <summary>
        /// Adds a condition to the base rule: open workflows show only when an order key is set, so
        /// a key of 0 hides them.
        /// </summary>
        public bool IsOpenWorkflowsVisible => base.IsOpenWorkflowsVisible && Wareneingang.LieferantBestellungKey > 0;

        #endregion Properties

        #region Methods

        public override void Reset()
        {
            base.Reset();
            // ArtikelEingabe is reset as well, so no earlier article entry remains.
            ArtikelEingabe.Reset();
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Lieferant is read without a null check here, and again in the title choice and the
            // refresh check below, so a supplier must be set before the page appears.
            _findLieferantenArtikelServiceRequest.LieferantKey = Wareneingang.Lieferant.Key;
            ArtikelEingabe.RequiresTeilmengenInput = Wareneingang.Lieferant?.Key == 0;

            // An empty order number selects the plain text; any other value selects the text that
            // includes the number. Both results are trimmed.
            if (string.IsNullOrEmpty(Wareneingang.LieferantBestellungNr))
            {
                CompleteButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteButton", Wareneingang.LieferantBestellungNr).Trim();
            }
            else
            {
                CompleteButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteButton_With_Number", Wareneingang.LieferantBestellungNr).Trim();
            }

            // Supplier key above 0 shows the supplier title; key 0 shows the "put away today"
            // title.
            EingelagerteArtikelViewModel.Title = LocalizationProvider.Localize(Wareneingang.Lieferant.Key > 0
                                                                                   ? "FreierWareneingang_SelectArtikel_EingelagerteArtikelDesLieferanten_Title"
                                                                                   : "FreierWareneingang_SelectArtikel_HeuteEingelagerteArtikel_Title");

            // The list loads only with no supplier (key 0) or a known order (key > 0). With a
            // supplier but no order nothing loads, and IsCompleteButtonVisible keeps its previous
            // value.
            if (Wareneingang.Lieferant.Key == 0 || Wareneingang.LieferantBestellungKey > 0)
            {
                // Subscribed on each appearance and removed in OnDisappearing; without that
                // removal the handler would stack up and run several times per load.
                EingelagerteArtikelViewModel.ServiceListRequest.OnSucceeded += ServiceListRequest_OnSucceeded;
                // BestellungId is 0 when there is no order, which is the no-supplier case.
                EingelagerteArtikelViewModel.ServiceListRequest.BestellungId = Wareneingang.LieferantBestellungKey;
                EingelagerteArtikelViewModel.Refresh();
            }

            if (Wareneingang.LieferantBestellungKey > 0)
            {
                // The order is registered as a workflow object only when an order key exists.
                SetObjectKeys(new[]
                {
                    WorkflowObjectId.Lieferantenbestellung
                });
            }

            // Picking an entry in the list opens its storage place; the handler is detached again
            // in OnDisappearing.
            EingelagerteArtikelViewModel.OnSelectedChildItemChanged += EingelagerteArtikelViewModel_OnSelectedItemChanged;
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // A pending load is cancelled before the handlers are removed.
            EingelagerteArtikelViewModel.Cancel();
            EingelagerteArtikelViewModel.ServiceListRequest.OnSucceeded -= ServiceListRequest_OnSucceeded;
            EingelagerteArtikelViewModel.OnSelectedChildItemChanged -= EingelagerteArtikelViewModel_OnSelectedItemChanged;
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoEinlagerung> buchungArtikel)
        {
            // The finished article becomes the receipt's first article, and IFreierWareneingang
            // takes over from there.
            Wareneingang.SetFirstArtikel(buchungArtikel);
        }

        /// <inheritdoc />
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            // Wraps the order key whatever workflowObjectId is passed; with no order this is a
            // KeyObject for key 0.
            return new KeyObject(Wareneingang.LieferantBestellungKey);
        }

        #endregion Methods

        #region Command Methods

        private void Complete()
        {
            // With an order, the alert offers a full finish (Wareneingang.Complete) or a partial
            // one that stays open (CompleteAndStayPartially). Without an order, the command only
            // navigates back, and only if that callback is set.
            if (Wareneingang.LieferantBestellungKey > 0)
            {
                AlertService.DisplayAlert(LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Title", Wareneingang.LieferantBestellungNr),
                                          LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Message", Wareneingang.LieferantBestellungNr),
                                          LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Complete"),
                                          Wareneingang.Complete,
                                          LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Partially"),
                                          Wareneingang.CompleteAndStayPartially);
            }
            else
            {
                Wareneingang.NavigateBackToSelectLieferant?.Invoke();
            }
        }

        #endregion Command Methods

        #region Event Methods

        private void ServiceListRequest_OnSucceeded()
        {
            // Visible only when the loaded list is not empty; 0 items hide the button.
            IsCompleteButtonVisible = EingelagerteArtikelViewModel.Items.Count > 0;
        }

        /// <summary>
        /// Handles the onSelectedItemChanged event of the <see cref="EingelagerteArtikelViewModel"/>
        /// </summary>
        private void EingelagerteArtikelViewModel_OnSelectedItemChanged(ArtikelEinlagerungInfoViewModel viewModel)
        {
            // Any missing link in the chain, or an article without a storage place, ends the
            // handler with nothing shown.
            var lagerPlatz = viewModel?.EinlagerungInfo?.Artikel?.GetWarenLagerPlatz();

            if (lagerPlatz is null)
            {
                return;
            }

            _applicationController.ShowLagerPlatzMitArtikelInformationen(lagerPlatz, viewModel.EinlagerungInfo.Artikel);
        }

        #endregion Event Methods
    }
}
