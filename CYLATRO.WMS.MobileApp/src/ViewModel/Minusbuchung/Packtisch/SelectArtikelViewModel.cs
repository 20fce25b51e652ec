/*
 * Handles the article step of a Minusbuchung: the user picks an article, or one of its MHD/charge
 * entries, from the stock on a place and enters a quantity. Selecting a search result copies the
 * article into ArtikelEingabe, fills the MHD/charge combinations and presets a quantity. Finishing
 * the input checks the quantity against free stock and an optional mandatory comment. If both
 * checks pass, the article and comment go to the Minusbuchung domain. The wrong-input handler is
 * attached in OnAppearing and removed in OnDisappearing and Dispose.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung.Packtisch;

public class SelectArtikelViewModel
    : CYLATRO.WMS.MobileApp.ViewModel.Generic.Packtisch.SelectArtikelViewModel<ArtikelAufPlatzMitMhdChargen,
        WarenBuchungArtikelInfoWithSeriennummer,
        ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen>>
{
    private readonly IMinusbuchung _minusbuchung;

    public SelectArtikelViewModel(
        IPageViewModelParams parameters,
        IMinusbuchung minusbuchung,
        IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest findArtikelServiceRequest)
        : base(parameters, findArtikelServiceRequest)
    {
        _minusbuchung = minusbuchung ?? throw new ArgumentNullException(nameof(minusbuchung));

        Title = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Title");
        ArtikelEingabe.ProofMhdChargeIsAvailable = true;
    }

    protected override void Dispose(bool disposing)
    {
        // Guarded against a null ArtikelEingabe. Removing a handler that was already removed in
        // OnDisappearing has no effect.
        if (ArtikelEingabe != null)
        {
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
        }

        base.Dispose(disposing);
    }

    protected override void OnAppearing(bool isPushed)
    {
        base.OnAppearing(isPushed);

        ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);

        ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
    }

    protected override void ArtikelEingabe_OnFinished(
        WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
    {
        // Free stock is stock minus the amount already on pick lists, each computed by
        // MengenUtils.GetAnzahl. For example, 20 in stock and 5 reserved give 15, so an entry of
        // 16 is rejected.
        decimal lagerPlatzBestandMenge =
            MengenUtils.GetAnzahl(buchungArtikel.Artikel.StueckzahlAktuell, buchungArtikel.Artikel.MengeAktuell);
        decimal lagerPlatzReservierteMenge =
            MengenUtils.GetAnzahl(buchungArtikel.Artikel.StueckzahlAufPickliste,
                buchungArtikel.Artikel.MengeAufPickliste);
        decimal verfuegbareLagerPlatzMenge = lagerPlatzBestandMenge - lagerPlatzReservierteMenge;

        // On rejection, nothing is written to _minusbuchung.
        if (buchungArtikel.ArtikelInfo.Stueckzahl > verfuegbareLagerPlatzMenge)
        {
            string verfuegbareMengeText = MengeFormatter.FormatMenge(verfuegbareLagerPlatzMenge);
            TextBroadcastService.Broadcast(TextBroadcastType.Error,
                LocalizationProvider.Localize("SelectArtikelFromLagerPlatz_Menge_Gt_LagerPlatzMenge",
                    verfuegbareMengeText), LocalizationProvider.Localize(
                    "SelectArtikelFromLagerPlatz_Menge_Gt_LagerPlatzMenge_short", verfuegbareMengeText));
        }
        else if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtMinusbuchung == true &&
                 string.IsNullOrWhiteSpace(ArtikelEingabe.Comment))
        {
            // The user options require a comment but it is blank, so an error is shown and focus
            // moves to the comment field.
            string errorMessage = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_Kommentar_Fehlt");
            TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
            ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
        }
        else
        {
            // Reached only when both checks pass. The comment is set before BuchungArtikel.
            _minusbuchung.Comment = ArtikelEingabe.Comment;
            _minusbuchung.BuchungArtikel = buchungArtikel;
        }
    }

    protected override void SearchResultListViewModel_OnSelectedItemChanged(
        PreviewModel<ArtikelAufPlatzMitMhdChargen> baseViewModel)
    {
        // Null arrives when the selection is cleared, including by the reset at the end of this
        // method.
        if (baseViewModel == null)
        {
            return;
        }

        WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel =
            new(baseViewModel.DefinedModel);

        ArtikelEingabe.SetValuesFromBuchungArtikel(buchungArtikel, false, false);

        // A group header stands for the whole article with its MHD/charge entries; a group item
        // stands for a single entry.
        if (baseViewModel is ArtikelPreviewMitMhdChargeGroupHeaderViewModel<ArtikelAufPlatzMitMhdChargen> artikelPreviewViewModel)
        {
            SetMhdChargeCombinationsForArtikel(baseViewModel.DefinedModel);

            // With differing MHD/charges, the quantity is preset to 1 and the user has to choose.
            // Otherwise the header's stock is preset and its combination is selected.
            if (artikelPreviewViewModel.HasDifferentMhdChargen())
            {
                ArtikelEingabe.AdjustMengeAccordingToMode(1, 0, false);
            }
            else
            {
                ArtikelEingabe.AdjustMengeAccordingToMode(artikelPreviewViewModel.DefinedModel.MengeAktuell,
                    artikelPreviewViewModel.DefinedModel.StueckzahlAktuell);

                SelectMhdChargeCombination(artikelPreviewViewModel.DefinedModel);
            }
        }
        else if (baseViewModel is ArtikelPreviewMitMhdChargeGroupItemViewModel<ArtikelAufPlatzMitMhdChargen> itemPreviewViewModel)
        {
            ArtikelEingabe.AdjustMengeAccordingToMode(itemPreviewViewModel.DefinedModel.MengeAktuell,
                itemPreviewViewModel.DefinedModel.StueckzahlAktuell);

            // Combinations come from the parent article, so the item can then be found among them.
            SetMhdChargeCombinationsForArtikel(itemPreviewViewModel.Parent);
            SelectMhdChargeCombination(itemPreviewViewModel.DefinedModel);
        }

        // Clears the selection so that choosing the same row again raises the change event again.
        SearchResultListViewModel.SelectedItem = null;
    }

    private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel)
    {
        SetMhdChargeCombinationsForArtikel(artikel);
    }

    private void SetMhdChargeCombinationsForArtikel(CYLATRO.WMS.MobileApp.Model.Artikel.Artikel artikel)
    {
        // Skips articles without charge or MHD, and keeps combinations that are already set and
        // non-empty.
        if (!artikel.IsChargeOrMhdArtikel() || (ArtikelEingabe.ValidMhdChargeCombinations?.Any() ?? false))
        {
            return;
        }

        // Only this type supplies children; for any other Artikel the combinations stay unset.
        if (artikel is ArtikelAufPlatzMitMhdChargen artikelMitMhdCharge)
        {
            ArtikelEingabe.ValidMhdChargeCombinations = artikelMitMhdCharge.Children
                .Select<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(a => a).ToList();

            // With exactly one child, its stock is preset and that child is selected
            // automatically.
            if (artikelMitMhdCharge.Children.Count == 1)
            {
                ArtikelEingabe.AdjustMengeAccordingToMode(artikelMitMhdCharge.MengeAktuell,
                    artikelMitMhdCharge.StueckzahlAktuell);

                SelectMhdChargeCombination(artikelMitMhdCharge.Children.First());
            }
        }
    }

    private void SelectMhdChargeCombination(ArtikelAufPlatzMitMhdChargen artikel)
    {
        if (!artikel.IsChargeOrMhdArtikel())
        {
            return;
        }

        // The view model is matched by Equals on its model. If there is no match, the current
        // selection stays unchanged.
        MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> mhdChargeCombinationViewModel =
            ArtikelEingabe.ValidMhdChargeCombinationViewModels.FirstOrDefault(
                c => c.DefinedModel?.Equals(artikel) ?? false);

        if (mhdChargeCombinationViewModel == null)
        {
            return;
        }

        ArtikelEingabe.SelectedMhdChargeCombination = mhdChargeCombinationViewModel;
    }
}
