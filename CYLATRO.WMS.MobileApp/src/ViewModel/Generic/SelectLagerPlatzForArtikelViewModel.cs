/*
 * Adds a second suggestion list, of occupied storage places for the current article, to a storage
 * place selection page that already offers empty places. The article comes from the abstract
 * GetCurrentArtikelInfo, and its key feeds both the occupied-places request and the workflow
 * object. OnAppearing sets visibility, the article and the event handlers before it calls the
 * base, and OnDisappearing undoes them after the base has run. Picking an occupied place is passed
 * on to the base class's place-selection handler.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic;

public abstract class SelectLagerPlatzForArtikelViewModel : SelectLagerPlatzWithEmptyListViewModel
{
    protected SelectLagerPlatzForArtikelViewModel(
        IPageViewModelParams           parameters,
        ILagerPlatzServiceRequest      selectLagerPlatz,
        VorlagensetTyp[]?              vorlagensetTyp  = null,
        WorkflowObjectId[]?            workflowObjectIds = null
    ) : base(parameters, selectLagerPlatz, vorlagensetTyp, workflowObjectIds)
    {
        BelegtePlaetzeViewModel = CreateSubViewModel<BelegtePlatzeListViewModel>();
    }

    public BelegtePlatzeListViewModel BelegtePlaetzeViewModel { get; }

    protected abstract WarenBuchungArtikelInfoWithArtikelKey? GetCurrentArtikelInfo();

    /// <summary>
    /// Falls back to 0 when no article info is available, so the occupied-places request then gets
    /// article id 0.
    /// </summary>
    protected override int GetCurrentArtikelId()
    {
        return GetCurrentArtikelInfo()?.Key ?? 0;
    }

    protected override void OnAppearing(bool isPushed)
    {
        // Visibility has to be set first, because the refresh below only runs when the occupied
        // list is visible.
        UpdateInfoListsVisibility();
        BelegtePlaetzeViewModel.ServiceListRequest.OnThrewException += HandleInfoListException;
        var artikelId = GetCurrentArtikelId();
        BelegtePlaetzeViewModel.ServiceListRequest.ArtikelId = artikelId;
        BelegtePlaetzeViewModel.SetCurrentArtikelInfo(GetCurrentArtikelInfo());
        if (BelegtePlaetzeViewModel.IsVisible)
        {
            BelegtePlaetzeViewModel.Refresh();
        }
        BelegtePlaetzeViewModel.OnSelectedItemChanged += BelegtePlaetzeViewModel_OnSelectedItemChanged;

        // The base runs last, once the occupied list already has its article, its error handler
        // and its data in place.
        base.OnAppearing(isPushed);
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);
        // The pending occupied-places request is cancelled before its handlers are removed, so a
        // late result is not processed by a page that is gone.
        BelegtePlaetzeViewModel.Cancel();
        BelegtePlaetzeViewModel.ServiceListRequest.OnThrewException -= HandleInfoListException;
        BelegtePlaetzeViewModel.OnSelectedItemChanged -= BelegtePlaetzeViewModel_OnSelectedItemChanged;
    }

    protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
    {
        return new KeyObject(GetCurrentArtikelId());
    }

    protected override void UnsetSelectedListItem()
    {
        base.UnsetSelectedListItem();
        BelegtePlaetzeViewModel.SelectedItem = null;
    }

    /// <summary>
    /// Both lists are hidden whenever ShouldUseAutoStore returns true, and derived pages can
    /// override either rule on its own.
    /// </summary>
    protected virtual bool ShouldLeererPlatzVorschlagBeVisible()
    {
        return !ShouldUseAutoStore();
    }

    protected virtual bool ShouldBelegtePlaetzeBeVisible()
    {
        return !ShouldUseAutoStore();
    }

    private void UpdateInfoListsVisibility()
    {
        LeerePlaetzeViewModel.IsVisible = ShouldLeererPlatzVorschlagBeVisible();
        BelegtePlaetzeViewModel.IsVisible = ShouldBelegtePlaetzeBeVisible();
    }

    private void BelegtePlaetzeViewModel_OnSelectedItemChanged(BaseViewModel? obj)
    {
        // Only occupied-place rows are passed on; any other item type is ignored.
        if (obj is BelegterPlatzVorschlagViewModel selectedLagerplatz)
        {
            PlaetzeViewModel_OnSelectedItemChanged(selectedLagerplatz);
        }
    }
}
