/*
 * Drives the popup in which the picker chooses other storage places to reserve the current pick
 * position from. The constructor reads the pick domain to work out the target quantity and the
 * place to exclude, then creates the place list and sets its filter. OnAppearing hooks the list
 * and request events, sets the position key on the request and refreshes. OnDisappearing unhooks
 * the events and cancels the list. Whenever the filtered items or a checked state change, the free
 * quantity of checked places is summed into IstMenge, which drives the accept text and button.
 * Accepting hands the checked places to the pick domain and closes the popup.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;

public class AndererLagerplatzViewModel : PageViewModel, IPopupViewModel
{
    private readonly IPickDomain _pickDomain;
    private readonly IGetLagerPlatzForKommissionierungServiceRequest _getLagerPlatzForKommissionierungServiceRequest;
    /// <summary>
    /// Holds the current position's place key only when no subset number is selected; the list
    /// filter uses it to exclude that place.
    /// </summary>
    private readonly int? _warenLagerPlatzKey;
    private string _menge;
    private decimal _istMenge;

    public AndererLagerplatzViewModel(IPageViewModelParams parameters, IPickDomain pickDomain,
        IGetLagerPlatzForKommissionierungServiceRequest getLagerPlatzForKommissionierungServiceRequest) : base(parameters)
    {
        _pickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));
        _getLagerPlatzForKommissionierungServiceRequest = getLagerPlatzForKommissionierungServiceRequest ?? throw new ArgumentNullException(nameof(getLagerPlatzForKommissionierungServiceRequest));

        Title = LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_Title");
        Instruction = LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_Instruction");
        Filter = LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_Filter");
        MatchPicklistenVorlageFilterText =
            LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_Filter_MatchPicklistenVorlage");
        CancelButtonText = LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_Cancel");

        // Is 0 when there is no pick data. The value chooses the filter label and is also passed
        // to the list.
        int mhdMinHaltbar = pickDomain.PickDaten?.VorlageMhdMinHaltbar ?? 0;

        // A positive minimum picks the text that takes the minimum as its argument. Otherwise the
        // no-expired text is used.
        PerishableFilterText = LocalizationProvider.Localize(
            mhdMinHaltbar > 0 ? "Kommissionierung_AndererLagerplatz_Filter_Mhd" : "Kommissionierung_AndererLagerplatz_Filter_Mhd_NoExpired", mhdMinHaltbar);

        PicklistenPosition currentPickPos = pickDomain.CurrendPickPos;
        string selectedSubsetNumber = pickDomain.PickArtikelInfo?.SubsetNumber;

        PerishableFilterVisibility = currentPickPos?.Artikel?.IsMhdArtikel == true;

        // Without a subset number, the target is the position's PickAnzahl. With one, it is the
        // AnzahlVerfuegbar of the combination with that subset number, for example 5 for a
        // combination offering 5. First throws if no combination matches.
        SollMenge = string.IsNullOrEmpty(selectedSubsetNumber)
            ? currentPickPos?.PickAnzahl ?? 0
            : currentPickPos?.ValidMhdChargeCombinations.First(c => c.SubsetNumber == selectedSubsetNumber)
                .AnzahlVerfuegbar ?? 0;

        _warenLagerPlatzKey = string.IsNullOrEmpty(selectedSubsetNumber) ? currentPickPos?.WarenLagerPlatzKey : null;

        // The list has to exist before UpdateFilter assigns its ItemFilter. The MHD switch state
        // comes from SettingsData.
        PlatzListViewModel = this.CreateSubViewModel<AndererLagerplatzListViewModel>(getLagerPlatzForKommissionierungServiceRequest);
        PlatzListViewModel.SetVorlageProperties(pickDomain.PickDaten?.VorlageMhdAuchAngelaufen == true, mhdMinHaltbar, currentPickPos?.WarenLagerPlatzKey, selectedSubsetNumber, PerishableFilterSwitchOn);
        UpdateFilter(MatchPicklistenVorlageFilterSwitchOn);

        // The button is enabled only while IstMenge is positive; UpdateIstMenge asks for the
        // re-check.
        AcceptButtonCommand = CreateCommand(Accept, () => CanAcceptButtonExecute, nameof(AcceptButtonCommand));

        CancelButtonCommand = CreateCommand(Cancel, nameof(CancelButtonCommand));

        // Gives Menge its first text while IstMenge is still 0.
        UpdateMengeText();
    }

    public string Instruction { get; }

    public string Filter { get; }

    public string MatchPicklistenVorlageFilterText { get; }

    public string PerishableFilterText { get; }

    public decimal SollMenge { get; }

    public RelayCommand AcceptButtonCommand { get; }

    public string CancelButtonText { get; }

    public RelayCommand CancelButtonCommand { get; }

    public AndererLagerplatzListViewModel PlatzListViewModel { get; protected set; }

    public string Menge
    {
        get => _menge;
        private set => Set(ref _menge, value);
    }

    public decimal IstMenge
    {
        get => _istMenge;
        set
        {
            // The text is rebuilt only when Set reports a changed value.
            if (Set(ref _istMenge, value))
            {
                UpdateMengeText();
            }
        }
    }

    /// <summary>
    /// Backed by SettingsData rather than a field. A change replaces the list's ItemFilter.
    /// </summary>
    public bool MatchPicklistenVorlageFilterSwitchOn
    {
        get => SettingsData.IsSetMatchPicklistenVorlageFilter;
        set
        {
            if (SettingsData.IsSetMatchPicklistenVorlageFilter != value)
            {
                SettingsData.IsSetMatchPicklistenVorlageFilter = value;
                UpdateFilter(value);
            }
        }
    }

    /// <summary>
    /// Backed by SettingsData. A change re-filters every place's MHD/charge children through
    /// Update.
    /// </summary>
    public bool PerishableFilterSwitchOn
    {
        get => SettingsData.IsSetMhdFilter;
        set
        {
            if (SettingsData.IsSetMhdFilter != value)
            {
                SettingsData.IsSetMhdFilter = value;
                PlatzListViewModel.Update(value);
            }
        }
    }

    private bool _perishableFilterVisibility;

    public bool PerishableFilterVisibility
    {
        get => _perishableFilterVisibility;
        set => Set(ref _perishableFilterVisibility, value);
    }

    public bool CanAcceptButtonExecute => IstMenge > 0;

    public RelayCommand CancelCommand => CancelButtonCommand;

    protected override void OnAppearing(bool isPushed)
    {
        base.OnAppearing(isPushed);

        // Handlers are attached on each appearance and removed in OnDisappearing, so they do not
        // pile up when the popup shows again.
        PlatzListViewModel.OnItemPropertyChanged += PlatzListViewModel_OnItemPropertyChanged;
        PlatzListViewModel.FilteredItems.CollectionChanged += PlatzListViewModel_CollectionChanged;
        _getLagerPlatzForKommissionierungServiceRequest.OnThrewException += ServiceRequest_OnThrewException;

        // The position key has to be set before Refresh loads the places for it. CurrendPickPos
        // must not be null at this point.
        _getLagerPlatzForKommissionierungServiceRequest.PicklistenPosId = _pickDomain.CurrendPickPos.Key;

        PlatzListViewModel.Refresh();
    }

    protected override void OnDisappearing(bool isPopped)
    {
        base.OnDisappearing(isPopped);

        PlatzListViewModel.OnItemPropertyChanged -= PlatzListViewModel_OnItemPropertyChanged;
        PlatzListViewModel.FilteredItems.CollectionChanged -= PlatzListViewModel_CollectionChanged;
        _getLagerPlatzForKommissionierungServiceRequest.OnThrewException -= ServiceRequest_OnThrewException;

        PlatzListViewModel.Cancel();
    }

    private void PlatzListViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateIstMenge();
    }

    private void PlatzListViewModel_OnItemPropertyChanged()
    {
        UpdateIstMenge();
    }

    private void ServiceRequest_OnThrewException(Exception obj)
    {
        // This is an exact type check, so subclasses of NotFoundException go to the general
        // exception handler instead of this message.
        if (obj.GetType() == typeof(NotFoundException))
        {
            TextBroadcastService.Broadcast(TextBroadcastType.Error,
                LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_NotFoundException"));

            return;
        }

        ExceptionHandler.HandleException(obj);
    }

    private void UpdateMengeText()
    {
        Menge = LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_Accept", MengeFormatter.FormatMenge(IstMenge), MengeFormatter.FormatMenge(SollMenge));
    }

    private void UpdateIstMenge()
    {
        // Sums free stock, AnzahlAktuell minus AnzahlReserviert, over the checked items that pass
        // the filter. For example, checked places with 10−4 and 3−0 give 9. Unchecked places count
        // as 0.
        IstMenge = PlatzListViewModel.FilteredItems
            .Sum(p => p.IsChecked ? p.DefinedModel.AnzahlAktuell - p.DefinedModel.AnzahlReserviert : 0);
        // Re-evaluates CanAcceptButtonExecute so the button follows the new IstMenge.
        AcceptButtonCommand.OnCanExecuteChanged();
    }

    private void Cancel()
    {
        PopupNavigationService.ClosePopup();
    }

    private void Accept()
    {
        // A shortfall asks for confirmation unless the article allows partial quantities. For
        // example, IstMenge 3 against SollMenge 5 shows the alert. Its accept action continues
        // with the reservation, and its cancel action is null.
        if (IstMenge < SollMenge && !_pickDomain.CurrendPickPos.Artikel.IsTeilmengenArtikel)
        {
            AlertService.DisplayAlert(LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_ContinueAlert_Title"), LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_ContinueAlert_Message"), LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_ContinueAlert_Accept"), ContinueNeuReservieren, LocalizationProvider.Localize("Kommissionierung_AndererLagerplatz_ContinueAlert_Cancel"), null);
        }
        else
        {
            ContinueNeuReservieren();
        }
    }

    private void ContinueNeuReservieren()
    {
        // The query is deferred. It selects the same checked, filtered items that IstMenge was
        // summed from, and is evaluated when the pick domain enumerates it.
        var resultModels = PlatzListViewModel.FilteredItems.Where(p => p.IsChecked).Select(p => p.DefinedModel);

        _pickDomain.PerformNeuReservierenListe(resultModels);

        PopupNavigationService.ClosePopup();
    }

    private void UpdateFilter(bool matchPicklistenVorlageFilterOn)
    {
        // Inside the parentheses, && binds tighter than ||, so an item passes when the switch is
        // off, or when it both matches the template and is active.
        PlatzListViewModel.ItemFilter = model => (!matchPicklistenVorlageFilterOn || model.DefinedModel.MatchPicklistenVorlage && model.IsActive) // MatchPicklistenVorlage filter switch
                                                 && model.DefinedModel.Key != _warenLagerPlatzKey;                                      // Prevent reserve from same WmsLagerPlatz.
    }
}
