/*
 * Extends the article entry step with a storage place field that the user must fill before the
 * article is submitted. Choosing an article pre-fills its values from the article, and resolving a
 * place offers that place's MHD and charge combinations for the article. Changing the place text
 * discards the earlier resolution and its combinations, so they have to be resolved again for the
 * new place.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ArtikelAndLagerplatzEingabeViewModel<TArtikelInfo> : ArtikelEingabeViewModel<Artikel, TArtikelInfo>
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        #region private fields

        private string _lagerplatz;
        private PlatzAndArtikelMitMhdChargen _resolvedWarenLagerPlatz;
        private Artikel _selectedArtikel;

#endregion

#region constructor

        public ArtikelAndLagerplatzEingabeViewModel(
            IBaseViewModelParams parameters,
            IDateTimeParser dateTimeParser,
            IMengeParser mengeParser,
            IUserState userState,
            IPopupService popupService
            ) : base(parameters, dateTimeParser, mengeParser, userState, popupService)
        {
            LagerplatzTitle = LocalizationProvider.Localize("LagerplatzEingabe_LagerPlatz");
            // Focus starts on the storage place field, and not on an article field from the base
            // class.
            DesiredFocusIdentifier = nameof(Lagerplatz);
        }

#endregion

#region public properties

        public string LagerplatzTitle { get; }

        public Artikel SelectedArtikel
        {
            get => _selectedArtikel;
            // Setting null keeps the previously pre-filled values, because only a non-null article
            // is copied into the inputs.
            set
            {
                _selectedArtikel = value;

                if (value != null)
                {
                    SetValuesFromBuchungArtikel(new WarenBuchungArtikel<Artikel, TArtikelInfo>(value), false);
                }
            }
        }

        public PlatzAndArtikelMitMhdChargen ResolvedWarenLagerPlatz
        {
            get => _resolvedWarenLagerPlatz;
            // A resolved place without an article only stores the value and leaves the current
            // combination list as it is.
            set
            {
                _resolvedWarenLagerPlatz = value;
                var artikel = value?.Artikel;

                if (artikel != null)
                {
                    SetMhdChargeCombinationsForArtikel(artikel);
                }
            }
        }

        public string Lagerplatz
        {
            get => _lagerplatz;
            set
            {
                // The reset below runs only when HandleInput returns true for the new text.
                if (HandleInput(ref _lagerplatz, value, null, nameof(Lagerplatz)))
                {
                    ResolvedWarenLagerPlatz = null;
                    ValidMhdChargeCombinations = null;

                    // While the combination picker is shown, the charge and MHD fields keep their
                    // current visibility; otherwise it is taken from the selected article's flags.
                    if (!IsMhdChargeCombinationPickerVisible)
                    {
                        IsChargeVisible = SelectedArtikel.IsChargeArtikel;
                        IsMhdVisible = SelectedArtikel.IsMhdArtikel;
                    }
                }
            }
        }

        #endregion

        protected override void SubmitArtikel()
        {
            // A blank or whitespace-only place sends focus back to the place field, and the
            // article is not submitted.
            if (string.IsNullOrWhiteSpace(Lagerplatz))
            {
                SetFocusAndDesiredIdentifier(nameof(Lagerplatz));
                return;
            }

            // The article is tracked and continued only when SubmitInputCommand returns false.
            if (!SubmitInputCommand(Lagerplatz, l => Lagerplatz = l, q => Stueckzahl = q))
            {
                TrackAnalyticsEvent("SubmitLagerplatz", Lagerplatz);
                ContinueWithArtikel(SelectedArtikel);
            }
        }

        private void SetMhdChargeCombinationsForArtikel(ArtikelAufPlatzMitMhdChargen artikel)
        {
            // Combinations are built only for charge or MHD articles, and only when no non-empty
            // list is already set, so an existing list is never overwritten.
            if (artikel.IsChargeOrMhdArtikel() && (ValidMhdChargeCombinations?.Any() != true))
            {
                ValidMhdChargeCombinations = artikel.Children.Select(a => (ArtikelAufWarenLagerPlatzItem)a).ToList();
                // Each filter applies only when its input is set: with Charge "A1", Mhd equal to
                // DateTime.MinValue and an empty SubsetNumber, the first view model whose model
                // has ChargeNummer "A1" is chosen, whatever its date. If nothing matches, the
                // current selection stays.
                var selected = ValidMhdChargeCombinationViewModels.FirstOrDefault(c => c.DefinedModel != null && (string.IsNullOrEmpty(Charge) || c.DefinedModel.ChargeNummer == Charge) && (Mhd == DateTime.MinValue || c.DefinedModel.Mhd == Mhd) && (string.IsNullOrEmpty(SubsetNumber) || c.DefinedModel.SubsetNumber == SubsetNumber));
                if (selected != null)
                {
                    SelectedMhdChargeCombination = selected;
                }
            }
        }
    }
}
