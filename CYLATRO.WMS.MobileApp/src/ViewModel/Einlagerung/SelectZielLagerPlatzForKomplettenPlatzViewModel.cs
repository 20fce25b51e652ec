/*
 * Sets up the base location selection to choose a target location for an IEinlagerung, with an
 * instruction that names the source location, QuellLagerPlatz. The comment is stored on and read
 * from the Einlagerung. The target is set from the typed name, from a successful location lookup,
 * or from an AutoStore bin with the current port id. When AutoStoreDomain has a port, the
 * empty-locations list is hidden. While the page is shown, the instruction then follows the
 * AutoStore state to show the bin at the port.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung;

using System.ComponentModel;
using Domain.Einlagerung;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using CYLATRO.MobileApp.Shared.Core;

public class SelectZielLagerPlatzForKomplettenPlatzViewModel : SelectLagerPlatzWithEmptyListViewModel
{
    public SelectZielLagerPlatzForKomplettenPlatzViewModel(
        IPageViewModelParams parameters,
        ILagerPlatzServiceRequest selectLagerPlatz,
        IEinlagerung einlagerung)
        : base(parameters, selectLagerPlatz)
    {
        Einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));
        Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Title");
        // A missing source location passes null as the name argument.
        Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Instruction", Einlagerung.QuellLagerPlatz?.Name);
        LagerPlatzTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatz");
        CommentTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Comment");
        SubmitButtonText = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Submit_Button_Title");
        LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_LeerePlaetze");
    }

    public IEinlagerung Einlagerung { get; set; }

    protected override void OnAppearing(bool isPushed)
    {
        base.OnAppearing(isPushed);

        // Set on every appearance, so the list is shown again if the port is gone by the next
        // visit.
        LeerePlaetzeViewModel.IsVisible = !ShouldUseAutoStore();

        if (ShouldUseAutoStore())
        {
            UpdateInstruction();
            // The instruction is set before subscribing, so it is correct at once.
            AutoStoreDomain.AutoStoreState.PropertyChanged += AutoStoreState_PropertyChanged;
        }
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);

        if (ShouldUseAutoStore())
        {
            // Relies on ShouldUseAutoStore giving the same answer as it did in OnAppearing.
            AutoStoreDomain.AutoStoreState.PropertyChanged -= AutoStoreState_PropertyChanged;
        }
    }

    protected override void SetComment(string? value)
    {
        Einlagerung.Comment = value;
    }

    protected override int GetCurrentArtikelId()
    {
        // Always returns 0, since nothing in this view tracks an article.
        return 0;
    }

    protected override string GetComment()
    {
        // Returns an empty string when either the Einlagerung or its comment is null.
        return Einlagerung?.Comment ?? string.Empty;
    }

    protected override void SubmitArtikelOrLagerPlatz()
    {
        // Sets a target that carries only the entered name. When a lookup succeeds,
        // LagerPlatz_OnSucceeded overwrites it with the full result.
        Einlagerung.ZielLagerPlatz = new WarenLagerPlatz() { Name = ArtikelOrLagerPlatz };
    }

    protected override void LagerPlatz_OnSucceeded()
    {
        Einlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
    }

    protected override void LagerPlatz_OnThrewException(Exception e)
    {
        // Only an exact NotFoundException is shown as a broadcast error. Other exceptions,
        // subclasses included, go to ExceptionHandler.
        if (e.GetType() == typeof(NotFoundException))
        {
            var text = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_LagerPlatzNotFound");
            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
            return;
        }

        ExceptionHandler.HandleException(e);
    }

    protected override bool ShouldUseAutoStore()
    {
        return AutoStoreDomain.Port != null;
    }

    protected override void AutoStoreBinSelected(AutoStoreBin bin)
    {
        // The port id is read from AutoStoreDomain.Port, so a port must be present.
        Einlagerung.SetAutoStoreZielLagerPlatz(AutoStoreDomain.Port.PortId, bin);
    }

    private void AutoStoreState_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        UpdateInstruction();
    }

    private void UpdateInstruction()
    {
        var binId = AutoStoreDomain.AutoStoreState.PortState?.Bin?.BinId.ToString();

        if (string.IsNullOrEmpty(binId))
        {
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Instruction", Einlagerung.QuellLagerPlatz?.Name);
        }
        else
        {
            // The bin id and the source location name are passed as format arguments, in that
            // order.
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForKomplettenPlatz_Instruction_Autostore", binId, Einlagerung.QuellLagerPlatz?.Name);
        }
    }
}
