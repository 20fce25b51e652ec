/*
 * Builds the expandable list of alternative storage places for picking and keeps each place's
 * MHD/charge children filtered by the template settings. The owning view model first passes those
 * settings in through SetVorlageProperties. Each place view model is then filtered when it is
 * created and again when its children are appended. Update re-filters all of them when the MHD
 * switch changes. Item property changes are passed on through the OnItemPropertyChanged callback
 * so the owner can react.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;

public class AndererLagerplatzListViewModel
    : ServiceListRequestExpandableListViewModel<LagerPlatzForKommissionierung, MhdCharge,
        WarenLagerPlatzArtikelWithMhdChargePreviewModel, MhdChargePreviewModel,
        IServiceGroupListRequest<LagerPlatzForKommissionierung>>
{
    private bool _mhdAuchAngelaufen;
    private int _mhdMinHaltbar;
    /// <summary>
    /// Key of the place the current pick position uses. Only the place with this key gets the
    /// selected subset number passed to its filter.
    /// </summary>
    private int? _warenLagerPlatzKey;
    private string _selectedSubsetNumber;
    private bool _filterMhd;

    public AndererLagerplatzListViewModel(IBaseViewModelParams parameters,
        IServiceGroupListRequest<LagerPlatzForKommissionierung> serviceListRequest)
        : base(parameters, serviceListRequest)
    {
    }

    /// <summary>
    /// Invoked with no arguments for any item property change. While it is null, changes are
    /// dropped.
    /// </summary>
    public Action OnItemPropertyChanged { get; set; }

    /// <summary>
    /// Must run before the first refresh, because AddViewModelsForResultItem filters new entries
    /// with these values.
    /// </summary>
    public void SetVorlageProperties(bool mhdAuchAngelaufen, int mhdMinHaltbar, int? warenLagerPlatzKey,
        string selectedSubsetNumber, bool filterMhd)
    {
        _mhdAuchAngelaufen = mhdAuchAngelaufen;
        _mhdMinHaltbar = mhdMinHaltbar;
        _warenLagerPlatzKey = warenLagerPlatzKey;
        _selectedSubsetNumber = selectedSubsetNumber;
        _filterMhd = filterMhd;
    }

    public void Update(bool filterMhd)
    {
        _filterMhd = filterMhd;
        foreach (WarenLagerPlatzArtikelWithMhdChargePreviewModel item in Items)
        {
            UpdateItemsWithFilter(item);
        }
    }

    /// <summary>
    /// Turns on the base class's item subscription, so ItemPropertyChanged gets called.
    /// </summary>
    protected override bool IsListenToItemPropertyChangesEnabled()
    {
        return true;
    }

    protected override void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        OnItemPropertyChanged?.Invoke();
    }

    protected override void AddViewModelsForResultItem(LagerPlatzForKommissionierung model,
        List<WarenLagerPlatzArtikelWithMhdChargePreviewModel> viewModels)
    {
        WarenLagerPlatzArtikelWithMhdChargePreviewModel newEntry =
            CreateViewModel<WarenLagerPlatzArtikelWithMhdChargePreviewModel>(model);
        viewModels.Add(newEntry);
        UpdateItemsWithFilter(newEntry);
    }

    protected override void ServiceListRequest_OnDidAppendChildren(LagerPlatzForKommissionierung model)
    {
        // Relies on the appended children belonging to the last entry in Items.
        UpdateItemsWithFilter(Items.Last());
    }

    private void UpdateItemsWithFilter(WarenLagerPlatzArtikelWithMhdChargePreviewModel viewModel)
    {
        // Example: with _warenLagerPlatzKey 7, place 7 is filtered with _selectedSubsetNumber and
        // every other place with null.
        viewModel.UpdateItemsWithFilter(_mhdMinHaltbar, _mhdAuchAngelaufen,
            viewModel.DefinedModel.Key == _warenLagerPlatzKey ? _selectedSubsetNumber : null,
            _filterMhd);
    }
}
