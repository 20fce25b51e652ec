/*
 * Base for pages where an article is picked from the stock on a Lagerplatz, either by keyword
 * search in the inherited article input or by choosing an entry in a list sub-view-model of the
 * place's articles. Choosing a list entry fills the article input with that article, a quantity
 * and, for Charge or Mhd articles, the valid combinations. Event handlers are attached in
 * OnAppearing and detached in OnDisappearing, and the list is reloaded on each appearing. When
 * input finishes, the requested count is checked against the current stock minus what is already
 * on pick lists before the derived class continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// TArtikel must carry Mhd/Chargen children so that list entries can be turned into selectable
    /// combinations.
    /// </summary>
    public abstract class SelectArtikelFromLagerPlatzViewModel<TArtikel, TArtikelInfo, TArtileListViewModel> : SelectArtikelViewModel<TArtikel, TArtikelInfo>
        where TArtikel : ArtikelAufPlatzMitMhdChargen, new()
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
        where TArtileListViewModel : ArtikelPreviewMitMhdChargenListViewModel<TArtikel>
    {
        private string _kompletterPlatzButtonText;

        public TArtileListViewModel ArtikelAufPlatzListViewModel { get; protected set; }

        public RelayCommand KompletterPlatzCommand { get; }

        public string KompletterPlatzButtonText
        {
            get => _kompletterPlatzButtonText;
            set => Set(ref _kompletterPlatzButtonText, value);
        }

        /// <summary>
        /// Both requests are required and a null throws before anything is set up. The keyword
        /// request becomes the article input's search, and the list request feeds the list
        /// sub-view-model. The base gets LagerplatzEtikett as its only print template set.
        /// </summary>
        protected SelectArtikelFromLagerPlatzViewModel(IPageViewModelParams parameters, IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IServiceListRequest<TArtikel> getAllArtikelAufWarenLagerPlatzServiceRequest) : base(parameters, new[] { VorlagensetTyp.LagerplatzEtikett })
        {
            if (getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest == null)
            {
                throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));
            }

            if (getAllArtikelAufWarenLagerPlatzServiceRequest == null)
            {
                throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzServiceRequest));
            }

            // Limits the quantity input to the Manual, Locked and List modes.
            ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual,
                MengenEingabeMode.Locked,
                MengenEingabeMode.List);

            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;

            ArtikelAufPlatzListViewModel = CreateSubViewModel<TArtileListViewModel>(getAllArtikelAufWarenLagerPlatzServiceRequest);

            // The command only calls KompletterPlatz, which does nothing unless a derived class
            // overrides it.
            KompletterPlatzCommand = CreateCommand(KompletterPlatz);
        }

        protected abstract void ContinueWithArtikelEingabe(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel);

        /// <summary>
        /// Detaches this handler again here as well as in OnDisappearing. Removing a handler that
        /// is not attached does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ArtikelEingabe != null)
            {
                ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Handlers are attached on every appearing, not only on push, and each one is removed in
        /// OnDisappearing, so they are never attached twice. The exception handler is attached
        /// before Refresh starts the load.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.SetValidMhdChargeCombinations += SetMhdChargeCombinationsForArtikel;
            ArtikelAufPlatzListViewModel.OnSelectedItemChanged += ArtikelAufPlatzListViewModel_OnSelectedItemChanged;
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException += ArtikelAufPlatzListViewModel_OnThrewException;
            ArtikelAufPlatzListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // The list is cancelled first, then all four handlers are detached again.
            ArtikelAufPlatzListViewModel.Cancel();

            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.SetValidMhdChargeCombinations -= SetMhdChargeCombinationsForArtikel;
            ArtikelAufPlatzListViewModel.OnSelectedItemChanged -= ArtikelAufPlatzListViewModel_OnSelectedItemChanged;
            ArtikelAufPlatzListViewModel.ServiceListRequest.OnThrewException -= ArtikelAufPlatzListViewModel_OnThrewException;
        }

        /// <summary>
        /// By default a failed list request goes to the shared ExceptionHandler; derived pages may
        /// override this.
        /// </summary>
        protected virtual void ArtikelAufPlatzListViewModel_OnThrewException(Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// Available count = current stock minus stock on pick lists, each reduced by
        /// MengenUtils.GetAnzahl from its Stueckzahl and Menge. For example, with 10 in stock and 4
        /// on pick lists, 6 are available: requesting 7 broadcasts a long and a short localized
        /// error showing "6" and stops, while requesting 6 passes the article to
        /// ContinueWithArtikelEingabe.
        /// </summary>
        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel)
        {
            var maxMenge = MengenUtils.GetAnzahl(buchungArtikel.Artikel.StueckzahlAktuell, buchungArtikel.Artikel.MengeAktuell);
            var mengeAufPickliste = MengenUtils.GetAnzahl(buchungArtikel.Artikel.StueckzahlAufPickliste, buchungArtikel.Artikel.MengeAufPickliste);
            var verfuegbareMenge = maxMenge - mengeAufPickliste;
            if (buchungArtikel.ArtikelInfo.Stueckzahl > verfuegbareMenge)
            {
                var verfuegbareMengeString = MengeFormatter.FormatMenge(verfuegbareMenge);

                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                    LocalizationProvider.Localize("SelectArtikelFromLagerPlatz_Menge_Gt_LagerPlatzMenge", verfuegbareMengeString),
                    LocalizationProvider.Localize("SelectArtikelFromLagerPlatz_Menge_Gt_LagerPlatzMenge_short", verfuegbareMengeString));
            }
            else
            {
                ContinueWithArtikelEingabe(buchungArtikel);
            }
        }

        /// <summary>
        /// Derived pages supply the object that the LagerplatzEtikett print template uses.
        /// </summary>
        protected abstract override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp);

        protected virtual void KompletterPlatz()
        {
        }

        /// <summary>
        /// A null selection is ignored. Null also arrives when this handler clears SelectedItem at
        /// its end, so that reentrant call returns at once. A group header with differing
        /// Mhd/Chargen sets the quantity to 1 and 0 with false and leaves the combination open. Any
        /// other header takes the whole stock and selects its own combination. A group item takes
        /// its own stock, loads the combinations from its parent and selects itself.
        /// </summary>
        private void ArtikelAufPlatzListViewModel_OnSelectedItemChanged(PreviewModel<TArtikel> artikelAufPlatzViewModel)
        {
            if (artikelAufPlatzViewModel == null)
            {
                return;
            }

            var buchungArtikel = new WarenBuchungArtikel<TArtikel, TArtikelInfo>(artikelAufPlatzViewModel.DefinedModel);

            ArtikelEingabe.SetValuesFromBuchungArtikel(buchungArtikel, false, false);

            if (artikelAufPlatzViewModel is ArtikelPreviewMitMhdChargeGroupHeaderViewModel<TArtikel> groupHeader)
            {
                SetMhdChargeCombinationsForArtikel(artikelAufPlatzViewModel.DefinedModel);

                if (groupHeader.HasDifferentMhdChargen())
                {
                    ArtikelEingabe.AdjustMengeAccordingToMode(1, 0, false);
                }
                else
                {
                    ArtikelEingabe.AdjustMengeAccordingToMode(groupHeader.DefinedModel.MengeAktuell,
                        groupHeader.DefinedModel.StueckzahlAktuell,
                        true);
                    SelectMhdChargeCombination(groupHeader.DefinedModel);
                }
            }
            else if (artikelAufPlatzViewModel is ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel> groupItem)
            {
                ArtikelEingabe.AdjustMengeAccordingToMode(groupItem.DefinedModel.MengeAktuell,
                    groupItem.DefinedModel.StueckzahlAktuell,
                    true);

                SetMhdChargeCombinationsForArtikel(groupItem.Parent);
                SelectMhdChargeCombination(groupItem.DefinedModel);
            }

            // do not keep selection
            ArtikelAufPlatzListViewModel.SelectedItem = null;
        }

        /// <summary>
        /// When input stops on wrong or missing data, the combinations for that article are offered
        /// again.
        /// </summary>
        private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(TArtikel artikel)
        {
            SetMhdChargeCombinationsForArtikel(artikel);
        }

        /// <summary>
        /// Nothing happens for articles without Charge or Mhd, or when combinations are already
        /// set, so an existing list is never replaced. Only ArtikelAufPlatzMitMhdChargen supplies
        /// children. With exactly one child, the whole article quantity is applied and that child
        /// is selected, so the user need not choose.
        /// </summary>
        private void SetMhdChargeCombinationsForArtikel(Artikel artikel)
        {
            if (!artikel.IsChargeOrMhdArtikel()
                || ArtikelEingabe.ValidMhdChargeCombinations?.Any() == true)
            {
                return;
            }

            if (artikel is ArtikelAufPlatzMitMhdChargen artikelAufPlatz)
            {
                // The explicit Select types each child as ArtikelAufWarenLagerPlatzItem so the
                // list matches the property's element type.
                ArtikelEingabe.ValidMhdChargeCombinations = artikelAufPlatz.Children
                    .Select<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(a => a)
                    .ToList();

                if (artikelAufPlatz.Children.Count == 1)
                {
                    ArtikelEingabe.AdjustMengeAccordingToMode(artikelAufPlatz.MengeAktuell, artikelAufPlatz.StueckzahlAktuell, true);
                    SelectMhdChargeCombination(artikelAufPlatz.Children.First());
                }
            }
        }

        /// <summary>
        /// Selects the combination view model whose model equals the given article. If the article
        /// has no Charge or Mhd, or no combination matches, the current selection stays unchanged.
        /// </summary>
        private void SelectMhdChargeCombination(ArtikelAufPlatzMitMhdChargen artikel)
        {
            if (!artikel.IsChargeOrMhdArtikel())
            {
                return;
            }

            var mhdChargeCombinationVM = ArtikelEingabe.ValidMhdChargeCombinationViewModels
                .FirstOrDefault(c => c.DefinedModel?.Equals(artikel) == true);
            if (mhdChargeCombinationVM == null)
            {
                return;
            }

            ArtikelEingabe.SelectedMhdChargeCombination = mhdChargeCombinationVM;
        }
    }
}
