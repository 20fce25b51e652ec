/*
 * Drives a page where the user enters an article, a storage place and a quantity, and turns that
 * input into a booking on a resolved storage place. When the input component finishes without a
 * resolved place, a lookup request starts with the article key and the entered place name. When it
 * succeeds, the lookup sets the maximum quantity, stores the result and, unless input was flagged
 * as missing, runs the submit command again. A list of occupied places for the article can fill
 * the place name by touch when option and right allow it. Derived pages supply the final booking
 * step and the handling of list errors.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic;

public abstract class SelectLagerPlatzFromArtikelViewModel<TArtikelInfo> : PageViewModel
    where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
{
    private const string WarenLagerPlatzByArtikelProgressDialogId = "WarenLagerPlatzByArtikelProgress";

    /// <summary>
    /// True while a lookup runs because input stopped for a batch or best-before article, and it
    /// then blocks the automatic resubmit in WarenLagerPlatzByArtikel_OnSucceeded. EingabeFinished
    /// resets it to false before it starts its own lookup.
    /// </summary>
    private bool _inputMissing;

    protected SelectLagerPlatzFromArtikelViewModel(
        IPageViewModelParams                   parameters,
        IGetArtikelByIdAndLagerplatzAsync      warenLagerPlatzByArtikel
    ) : base(parameters)
    {
        WarenLagerPlatzByArtikel = warenLagerPlatzByArtikel ??
                                   throw new ArgumentNullException(nameof(warenLagerPlatzByArtikel));

        BelegtePlaetzeViewModel = CreateSubViewModel<ServiceListRequestGroupedListViewModel
            <
                AssignedWarenLagerPlatzVorschlag,
                MhdCharge,
                BelegterPlatzVorschlagViewModel,
                MhdChargePreviewModel,
                BaseViewModel,
                IBelegtePlaetzeMitArtikelServiceRequest
            >
        >();

        ArtikelEingabe = CreateSubViewModel<ArtikelAndLagerplatzEingabeViewModel<TArtikelInfo>>();
        ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(
            MengenEingabeMode.Manual,
            MengenEingabeMode.Locked
        );

        DesiredFocusIdentifier = ArtikelEingabe.DesiredFocusIdentifier;
    }

    public IGetArtikelByIdAndLagerplatzAsync WarenLagerPlatzByArtikel { get; }
    public ArtikelAndLagerplatzEingabeViewModel<TArtikelInfo> ArtikelEingabe { get; }

    public
        ServiceListRequestGroupedListViewModel
        <
            AssignedWarenLagerPlatzVorschlag,
            MhdCharge,
            BelegterPlatzVorschlagViewModel,
            MhdChargePreviewModel,
            BaseViewModel,
            IBelegtePlaetzeMitArtikelServiceRequest
        >
        BelegtePlaetzeViewModel
    { get; }

    public virtual void SetArtikel(Artikel artikel)
    {
        ArtikelEingabe.SelectedArtikel = artikel;
        BelegtePlaetzeViewModel.ServiceListRequest.ArtikelId = artikel.Key;
    }

    protected override void Dispose(bool disposing)
    {
        // Guards the unsubscribe in case ArtikelEingabe is not set, since this handler is also
        // removed in OnDisappearing.
        if (ArtikelEingabe != null)
        {
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
        }

        base.Dispose(disposing);
    }

    protected override void OnAppearing(bool isPushed)
    {
        base.OnAppearing(isPushed);
        ArtikelEingabe.OnFinished += EingabeFinished;
        ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;

        BelegtePlaetzeViewModel.OnSelectedItemChanged += PlaetzeViewModel_OnSelectedItemChanged;
        BelegtePlaetzeViewModel.ServiceListRequest.OnThrewException += LagerPlatz_OnThrewException;
        WarenLagerPlatzByArtikel.OnSucceeded += WarenLagerPlatzByArtikel_OnSucceeded;
        WarenLagerPlatzByArtikel.OnThrewException += ExceptionHandler.HandleException;
        WarenLagerPlatzByArtikel.OnIsRefreshingChanged += WarenLagerPlatzByArtikel_OnIsRefreshingChanged;
        // The occupied-places list is loaded only after every handler is attached, so a failure
        // already reaches LagerPlatz_OnThrewException.
        BelegtePlaetzeViewModel.RefreshIfBlank();
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);
        ArtikelEingabe.OnFinished -= EingabeFinished;
        ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;

        BelegtePlaetzeViewModel.ServiceListRequest.Cancel();
        BelegtePlaetzeViewModel.ServiceListRequest.OnThrewException -= LagerPlatz_OnThrewException;
        BelegtePlaetzeViewModel.OnSelectedItemChanged -= PlaetzeViewModel_OnSelectedItemChanged;
        WarenLagerPlatzByArtikel.Cancel();
        WarenLagerPlatzByArtikel.OnSucceeded -= WarenLagerPlatzByArtikel_OnSucceeded;
        WarenLagerPlatzByArtikel.OnThrewException -= ExceptionHandler.HandleException;
        WarenLagerPlatzByArtikel.OnIsRefreshingChanged -= WarenLagerPlatzByArtikel_OnIsRefreshingChanged;
    }

    /// <summary>
    /// A scanned value is always taken as the storage place name, and it is submitted only if the
    /// submit command can run at that moment.
    /// </summary>
    protected override void HandleBluetoothInputInMainThread(string input)
    {
        ArtikelEingabe.Lagerplatz = input;
        ArtikelEingabe.SubmitArtikelCommand.ExecuteIfCan();
    }

    protected abstract void EingabeFinished(
        WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel,
        WarenLagerPlatz warenLagerPlatz);

    /// <summary>
    /// Called through OnFinished. With a resolved place, it joins the resolved article with the
    /// entered article info and hands both to the abstract overload. Without one, it starts the
    /// lookup and returns, and the success handler then stores the place and submits again.
    /// </summary>
    protected virtual void EingabeFinished(
        WarenBuchungArtikel<Artikel, TArtikelInfo> buchungArtikel)
    {
        var result = ArtikelEingabe.ResolvedWarenLagerPlatz;
        if (result is null)
        {
            _inputMissing = false;
            WarenLagerPlatzByArtikel.ArtikelId = buchungArtikel.Artikel.Key;
            WarenLagerPlatzByArtikel.PlatzName = ArtikelEingabe.Lagerplatz;
            WarenLagerPlatzByArtikel.Refresh();
            return;
        }

        EingabeFinished(new WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>(
            result.Artikel,
            buchungArtikel.ArtikelInfo), result.LagerPlatz
        );
    }

    protected void PlaetzeViewModel_OnSelectedItemChanged(BaseViewModel lagerplatz)
    {
        if (lagerplatz is BelegterPlatzVorschlagViewModel platz && platz.Platz is not null)
        {
            // The place name is copied only when both the user option and the right are true. A
            // missing user state, options object or right leaves the input as it is.
            if (UserStateViewModel?.UserState?.Options?.IstSelectPlatzByTouch == true &&
                UserStateViewModel?.UserState?.HasRight(MobileRechtKey.SelectPlatzByTouch) == true)
            {
                ArtikelEingabe.Lagerplatz = platz.Platz.Name;
            }

            // The selection is cleared whenever a row with a place is picked, even when the name
            // was not copied.
            UnsetSelectedListItem();
        }
    }

    protected virtual void UnsetSelectedListItem()
    {
        BelegtePlaetzeViewModel.SelectedItem = null;
    }

    protected abstract void LagerPlatz_OnThrewException(Exception e);

    private void WarenLagerPlatzByArtikel_OnIsRefreshingChanged(bool isRefreshing)
    {
        // Shows or hides the progress dialog with this page's fixed id while the lookup is
        // running.
        ProgressService.Update(
            isRefreshing,
            WarenLagerPlatzByArtikelProgressDialogId
        );
    }

    private void WarenLagerPlatzByArtikel_OnSucceeded()
    {
        var data = WarenLagerPlatzByArtikel.Result;
        var artikel = data.Artikel;
        // The maximum quantity is the current stock minus the amount already on pick lists. For
        // example, 10 in stock with 3 on pick lists allows at most 7.
        ArtikelEingabe.MengenEingabeViewModel.MaxMenge = artikel.MengeAktuell - artikel.MengeAufPickliste;

        ArtikelEingabe.ResolvedWarenLagerPlatz = data;
        // After a lookup that started because batch or best-before input was missing, the result
        // only sets the limit and the resolved place, and the user has to submit again.
        if (!_inputMissing)
        {
            ArtikelEingabe.SubmitArtikelCommand.Execute(null);
        }
    }

    private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(Artikel artikel)
    {
        // The lookup runs only for batch or best-before articles and only when
        // ProofMhdChargeIsAvailable is set. Other stops are left to the input component.
        if (artikel.IsChargeOrMhdArtikel() && ArtikelEingabe.ProofMhdChargeIsAvailable)
        {
            _inputMissing = true;
            WarenLagerPlatzByArtikel.ArtikelId = artikel.Key;
            WarenLagerPlatzByArtikel.PlatzName = ArtikelEingabe.Lagerplatz;
            WarenLagerPlatzByArtikel.Refresh();
        }
    }
}
