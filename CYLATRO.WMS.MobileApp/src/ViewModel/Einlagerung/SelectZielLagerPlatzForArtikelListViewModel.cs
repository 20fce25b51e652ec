/*
 * Sets up the inherited list-based location selection for an IEinlagerung. The constructor fills
 * every label from localization keys. A NotFoundException from a location lookup becomes a
 * broadcast error message. A chosen AutoStore bin is written to the Einlagerung as its target,
 * together with the current port id. AutoStore handling is on only when AutoStoreDomain has a
 * port. In that case, between OnAppearing and OnDisappearing, the instruction text follows changes
 * to the AutoStore state and shows the bin currently at the port.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung;

using System.ComponentModel;
using Domain.Einlagerung;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;
using System;
using CYLATRO.MobileApp.Shared.Core;

public class SelectZielLagerPlatzForArtikelListViewModel : SelectZielLagerPlatzForArtikelListForUmlagerungViewModel<WarenBuchungArtikelInfoEinlagerung>
{
    public SelectZielLagerPlatzForArtikelListViewModel(
        IPageViewModelParams parameters,
        ILagerPlatzServiceRequest selectLagerPlatz,
        IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
        IEinlagerung einlagerung)
        : base(parameters, selectLagerPlatz, einlagerung, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest)
    {
        // The same object is also passed to the base. It is kept here under its IEinlagerung type
        // for the AutoStore target call.
        Einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));
        Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Title");
        Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Instruction");
        LagerPlatzTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz");
        CommentTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Comment");
        MengeTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Menge");
        SubmitButtonText = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title");
        // LeerePlaetzeViewModel and BelegtePlaetzeViewModel come from the base and are used right
        // after the base constructor has run.
        LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze");
        BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze");
    }

    public IEinlagerung Einlagerung { get; }

    protected override void OnAppearing(bool isPushed)
    {
        base.OnAppearing(isPushed);

        if (ShouldUseAutoStore())
        {
            // Runs before subscribing, so the text is correct immediately and not only after the
            // next state change.
            UpdateInstruction();
            AutoStoreDomain.AutoStoreState.PropertyChanged += AutoStoreState_PropertyChanged;
        }
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);

        if (ShouldUseAutoStore())
        {
            // ShouldUseAutoStore is evaluated again here. This removal matches the subscription
            // from OnAppearing only if the port was present at both points.
            AutoStoreDomain.AutoStoreState.PropertyChanged -= AutoStoreState_PropertyChanged;
        }
    }

    /// <summary>
    /// Builds the single-parameter Einlagerung view model for the given article and returns it as
    /// the two-parameter base type.
    /// </summary>
    protected override WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung> CreateArtikelViewModel(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung> warenBuchungArtikel)
    {
        return CreateViewModel<WarenBuchungArtikelViewModel<WarenBuchungArtikelInfoEinlagerung>>(warenBuchungArtikel);
    }

    protected override void LagerPlatz_OnThrewException(Exception e)
    {
        // Only an exact NotFoundException gets the localized error broadcast and stays away from
        // the general handler. Anything else, including subclasses, goes to ExceptionHandler.
        if (e.GetType() == typeof(NotFoundException))
        {
            var text = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound");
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
        // Any property change, whatever its name, rebuilds the instruction.
        UpdateInstruction();
    }

    private void UpdateInstruction()
    {
        // This is null when there is no port state or no bin at the port. Otherwise it is the bin
        // id as text, e.g. bin 42 gives "42".
        var binId = AutoStoreDomain.AutoStoreState.PortState?.Bin?.BinId.ToString();

        if (string.IsNullOrEmpty(binId))
        {
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Instruction");
        }
        else
        {
            // The bin id is passed as the format argument of the AutoStore variant of the
            // instruction.
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Instruction_Autostore", binId);
        }
    }
}
