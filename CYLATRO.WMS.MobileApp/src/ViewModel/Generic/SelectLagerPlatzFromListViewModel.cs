/*
 * Lets the user choose a storage place either from a list of all places with their quantities or
 * by typing or scanning a place name. The list is loaded on every appearance, and a picked row
 * goes straight to OnPlatzSelected. A typed name is looked up by a second request, whose result
 * also goes to OnPlatzSelected. Derived pages decide what selecting a place does and which place
 * type is named in the not-found message. Handlers are attached in OnAppearing and detached in
 * OnDisappearing, where both requests are also cancelled.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic;

public abstract class SelectLagerPlatzFromListViewModel : PageViewModel
{
    private readonly ILagerPlatzWithMengeServiceRequest _lagerPlatzServiceRequest;
    private readonly IWarenLagerPlatzTypFormatter _warenLagerPlatzTypFormatter;

    private string? _lagerplatzName;

    protected SelectLagerPlatzFromListViewModel(
        IPageViewModelParams                          parameters,
        ILagerPlatzListWithMengeServiceRequest        lagerPlatzListWithMengeServiceRequest,
        ILagerPlatzWithMengeServiceRequest            lagerPlatzServiceRequest,
        IWarenLagerPlatzTypFormatter                  warenLagerPlatzTypFormatter
    ) : base(parameters)
    {
        // The list request is also handed to ListViewModel below, which shows its results, while
        // this page refreshes it and handles its errors.
        AllLagerPlatzServiceRequest = lagerPlatzListWithMengeServiceRequest
                                      ?? throw new ArgumentNullException(nameof(lagerPlatzListWithMengeServiceRequest));
        _lagerPlatzServiceRequest = lagerPlatzServiceRequest ??
                                    throw new ArgumentNullException(nameof(lagerPlatzServiceRequest));
        _warenLagerPlatzTypFormatter = warenLagerPlatzTypFormatter
                                       ?? throw new ArgumentNullException(nameof(warenLagerPlatzTypFormatter));

        DoPlayReadySoundOnAppearing = true;

        LagerplatzNameTitle = LocalizationProvider.Localize("SelectLagerPlatzFromList_LagerPlatz_Title");
        SubmitButtonText = LocalizationProvider.Localize("SelectLagerPlatzFromList_SubmitButton_Text");
        ListViewModel =
            CreateSubViewModel<ServiceRequestItemViewModelListViewModel<WarenLagerPlatzWithMenge,
                WarenLagerPlatzWithMengeViewModel>>(AllLagerPlatzServiceRequest);
        ListViewModel.Title = LocalizationProvider.Localize("SelectLagerPlatzFromList_List_Title");
        SubmitLagerplatzNameCommand = CreateCommand(
            SubmitLagerplatzName,
            CanSubmitLagerplatzName,
            nameof(SubmitLagerplatzNameCommand)
        );

        // The focus identifier is the same as the name of the LagerplatzName property.
        DesiredFocusIdentifier = "LagerplatzName";
    }

    public string? Instruction { get; protected set; }
    public string LagerplatzNameTitle { get; }
    public string SubmitButtonText { get; }
    public RelayCommand SubmitLagerplatzNameCommand { get; }
    public ServiceRequestItemViewModelListViewModel<WarenLagerPlatzWithMenge, WarenLagerPlatzWithMengeViewModel> ListViewModel { get; set; }
    public ILagerPlatzListWithMengeServiceRequest AllLagerPlatzServiceRequest { get; }

    public string LagerplatzName
    {
        get => _lagerplatzName;
        set => HandleInput(ref _lagerplatzName, value, SubmitLagerplatzNameCommand, nameof(LagerplatzName));
    }

    protected override void OnAppearing(bool isPushed)
    {
        base.OnAppearing(isPushed);
        _lagerPlatzServiceRequest.OnSucceeded += LagerPlatzServiceRequest_OnSucceeded;
        _lagerPlatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;
        ListViewModel.OnSelectedItemChanged += ListViewModel_OnSelectedItemChanged;
        AllLagerPlatzServiceRequest.OnThrewException += LagerPlatzServiceRequest_OnThrewException;
        // The full list is reloaded on every appearance, after its error handler is attached.
        AllLagerPlatzServiceRequest.Refresh();
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);
        _lagerPlatzServiceRequest.Cancel();
        _lagerPlatzServiceRequest.OnSucceeded -= LagerPlatzServiceRequest_OnSucceeded;
        _lagerPlatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
        ListViewModel.OnSelectedItemChanged -= ListViewModel_OnSelectedItemChanged;
        AllLagerPlatzServiceRequest.Cancel();
        AllLagerPlatzServiceRequest.OnThrewException -= LagerPlatzServiceRequest_OnThrewException;
    }

    /// <summary>
    /// A scanned value replaces the typed name and is submitted only when the command can run, so a
    /// blank scan triggers no lookup.
    /// </summary>
    protected override void HandleBluetoothInputInMainThread(string input)
    {
        LagerplatzName = input;
        SubmitLagerplatzNameCommand.ExecuteIfCan();
    }

    private void ListViewModel_OnSelectedItemChanged(WarenLagerPlatzWithMengeViewModel? viewModel)
    {
        // A null item selects nothing and is ignored.
        if (viewModel is null)
        {
            return;
        }

        OnPlatzSelected(viewModel.Platz);
    }

    protected abstract void OnPlatzSelected(WarenLagerPlatzWithMenge platz);
    protected abstract LagerPlatzTyp GetLagerPlatzTyp();

    private bool CanSubmitLagerplatzName()
    {
        // Null, empty or whitespace-only names keep the submit command disabled.
        return !string.IsNullOrWhiteSpace(LagerplatzName);
    }

    private void SubmitLagerplatzName()
    {
        // When SubmitInputCommand returns true, the input was handled there and no lookup is made.
        if (SubmitInputCommand(LagerplatzName, s => LagerplatzName = s))
        {
            return;
        }

        // The name is set on the request before Refresh, and the result arrives in
        // LagerPlatzServiceRequest_OnSucceeded.
        _lagerPlatzServiceRequest.Name = LagerplatzName;
        _lagerPlatzServiceRequest.Refresh();
    }

    private void LagerPlatzServiceRequest_OnSucceeded()
    {
        OnPlatzSelected(_lagerPlatzServiceRequest.Result);
    }

    /// <summary>
    /// Attached only to the list request. Errors from the single-name lookup go straight to
    /// ExceptionHandler.
    /// </summary>
    private void LagerPlatzServiceRequest_OnThrewException(Exception obj)
    {
        // The exact type is compared, so subclasses of NotFoundException go to the general handler
        // and not to the localized message.
        if (obj.GetType() == typeof(NotFoundException))
        {
            // The place type given by the derived page is formatted and fills both the long and
            // the short localized not-found texts.
            var lagerplatzTyp = _warenLagerPlatzTypFormatter.FormatEnum(GetLagerPlatzTyp());
            TextBroadcastService.Broadcast(
                TextBroadcastType.LongAndShort,
                LocalizationProvider.Localize("SelectLagerPlatz_NoPlatzFound_Long", lagerplatzTyp),
                LocalizationProvider.Localize("SelectLagerPlatz_NoPlatzFound_Short", lagerplatzTyp)
            );
        }
        else
        {
            ExceptionHandler.HandleException(obj);
        }
    }
}
