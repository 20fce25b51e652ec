/*
 * Drives the cutting of picked stock subsets into pieces that fill the subset orders of one pick
 * list position. Remaining pieces are kept in SubsetInputList and pieces assigned to orders in a
 * private list. SetPickInfo starts three service requests; once stock and the order list have both
 * loaded, the first unfinished order is chosen and its subset values are requested. When those
 * values arrive, the smallest remaining piece that covers every order value becomes the input in
 * progress; if there is none, a fresh stock subset is offered. ConfirmSubsetInProgress assigns a
 * piece whose factor equals the order's factor, and otherwise raises AuftragZuschneidenRequested
 * so that ConfirmZuschnitt can split one dimension into an order part and a rest piece. When no
 * picked subset is left, all inputs and the count of stock subsets taken go to AllFinished, which
 * must already be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Domain;

/// <summary>
/// Auftrag Zuschnitt Domain of the Application.
/// </summary>
public class AuftragZuschnittDomain : DomainModel, IAuftragZuschnittDomain, ISubsetInputViewModel
{
    /// <summary>
    /// AlertService of the Application.
    /// </summary>
    private readonly IAlertService _alertService;

    /// <summary>
    /// Unser userState
    /// </summary>
    private readonly IUserState _userState;

    /// <summary>
    /// The formula service.
    /// </summary>
    private readonly IFormulaService _formulaService;

    /// <summary>
    /// Instance of the localization provider.
    /// </summary>
    private readonly ILocalizationProvider _localizationProvider;

    /// <summary>
    /// Instance of the units formatter.
    /// </summary>
    private readonly IMengeFormatter _mengeFormatter;

    /// <summary>
    /// List of all subset input for one auftrag
    /// </summary>
    private readonly List<SubsetPickInput> _subsetInputAuftragList = new();

    /// <summary>
    /// Dimension string taken from the pick info; SubsetInProgress falls back to it while no input
    /// is in progress.
    /// </summary>
    private string? _selectedSubsetDimension;

    /// <summary>
    /// Initializes new instance of <see cref="AuftragZuschnittDomain"/> class.
    /// </summary>
    /// <param name="formulaService">Instance of the formulaService.</param>
    /// <param name="bestandServiceRequest">Instance of the <see cref="IGetTeilmengenBestandServiceRequest"/> implementation.</param>
    /// <param name="auftragSubsetsServiceRequest">Instance of the <see cref="IGetPicklistenSubsetsForSubset"/> implementation.</param>
    /// <param name="teilmengeFromAuftragServiceRequest">Instance of the <see cref="IGetTeilmengeFromAuftragServiceRequest"/> implementation.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public AuftragZuschnittDomain(
        IFormulaService formulaService,
        IGetTeilmengenBestandServiceRequest bestandServiceRequest,
        IGetPicklistenSubsetsForSubset auftragSubsetsServiceRequest,
        IGetTeilmengeFromAuftragServiceRequest teilmengeFromAuftragServiceRequest,
        IMengeFormatter mengeFormatter,
        ILocalizationProvider localizationProvider,
        IAlertService alertService,
        IUserState userState)
    {
        // Every dependency is required; a null argument throws before any event handler is
        // attached.
        _formulaService = formulaService ?? throw new ArgumentNullException(nameof(formulaService));
        BestandServiceRequest = bestandServiceRequest ?? throw new ArgumentNullException(nameof(bestandServiceRequest));
        AuftragSubsetsServiceRequest = auftragSubsetsServiceRequest ?? throw new ArgumentNullException(nameof(auftragSubsetsServiceRequest));
        TeilmengeFromAuftragServiceRequest = teilmengeFromAuftragServiceRequest ?? throw new ArgumentNullException(nameof(teilmengeFromAuftragServiceRequest));
        _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
        _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
        _userState = userState ?? throw new ArgumentNullException(nameof(userState));

        // Holds the pieces that have not been assigned to an order yet; Reset clears it.
        SubsetInputList = new List<SubsetPickInput>();

        // Both data requests share one handler, so whichever of them finishes last triggers the
        // order selection; the handlers are removed again in Dispose.
        AuftragSubsetsServiceRequest.OnSucceeded += ServiceRequest_OnSucceeded;
        BestandServiceRequest.OnSucceeded += ServiceRequest_OnSucceeded;
        TeilmengeFromAuftragServiceRequest.OnSucceeded += TeilmengeFromAuftragServiceRequest_OnSucceeded;
    }

    /// <summary>
    /// Begins editing selected subset
    /// </summary>
    public Action<List<ArtikelSubsetValue>>? EditSubsetRequested { get; set; }

    /// <summary>
    /// Occurs when changes done to subset
    /// </summary>
    public Action? EditSubsetFinished { get; set; }

    /// <inheritdoc/>
    public Action? AuftragZuschneidenRequested { get; set; }

    /// <inheritdoc/>
    public Action? AuftragZuschneidenFinished { get; set; }

    /// <inheritdoc/>
    public Action<decimal, List<SubsetPickInput>, bool>? AllFinished { get; set; }

    /// <inheritdoc/>
    public SubsetPickInput? SubsetInputInProgress { get; private set; }

    /// <inheritdoc/>
    public decimal ZugeschnitteneStuekzahl { get; private set; }

    /// <summary>
    /// Subset Number of the current Subset.
    /// </summary>
    public string? SelectedSubsetNumber { get; set; }

    /// <inheritdoc/>
    public SubsetAuftrag? AuftragInProgress { get; private set; }

    /// <inheritdoc/>
    public List<ArtikelSubsetValue>? SubsetDimensionInProgress { get; private set; }

    /// <inheritdoc/>
    public List<SubsetPickInput> SubsetInputList { get; }

    /// <summary>
    /// Instance of <see cref="IGetPicklistenSubsetsForSubset"/> service request.
    /// </summary>
    public IGetPicklistenSubsetsForSubset AuftragSubsetsServiceRequest { get; }

    /// <summary>
    /// Gets the Teilmengen service request.
    /// </summary>
    public IGetTeilmengenBestandServiceRequest BestandServiceRequest { get; }

    /// <summary>
    /// Instance of <see cref="IGetTeilmengeFromAuftragServiceRequest"/> service request.
    /// </summary>
    public IGetTeilmengeFromAuftragServiceRequest TeilmengeFromAuftragServiceRequest { get; }

    /// <inheritdoc/>
    public Action? SubsetInProgressIsChanged { get; set; }

    /// <inheritdoc/>
    public Action? AuftragListChanged { get; set; }

    /// <inheritdoc/>
    public Action? SubsetInputListChanged { get; set; }

    /// <inheritdoc/>
    public int ArtikelId { get; private set; }

    /// <inheritdoc/>
    public decimal Stueckzahl { get; private set; }

    /// <inheritdoc/>
    public string? SubsetInProgress => SubsetInputInProgress?.SubsetDimensionen ?? _selectedSubsetDimension;

    /// <inheritdoc/>
    public void SetPickInfo(ISubsetPickInfo pickDomain)
    {
        // Remove all subset inputs if new pick is set
        if (AuftragSubsetsServiceRequest.PicklistenPosId != pickDomain.PicklistenPosKey
            || SelectedSubsetNumber != pickDomain.SelectedSubsetNumber)
        {
            // State is cleared only when the pick position or subset number changes, so calling
            // again with the same pick keeps the inputs made so far.
            Reset();

            // The picked count stored here caps how many untouched stock subsets can be taken
            // before the finish path starts.
            ArtikelId = pickDomain.ArtikelKey;
            SelectedSubsetNumber = pickDomain.SelectedSubsetNumber;
            _selectedSubsetDimension = pickDomain.SelectedSubsetDimension;
            _gepickteStuekzahl = pickDomain.PickAnzahl;
        }

        // A request that is already loading is not restarted, and its parameters are left as they
        // were.
        if (BestandServiceRequest.RequestStatus != ServiceRequestStatus.Loading)
        {
            // Load Subset Bestand Values
            BestandServiceRequest.ArtikelId = ArtikelId;
            BestandServiceRequest.LagerPlatzId = pickDomain.WarenLagerPlatzKey;
            BestandServiceRequest.TeilmengenNummer = SelectedSubsetNumber;
            BestandServiceRequest.Refresh();
        }

        if (AuftragSubsetsServiceRequest.RequestStatus != ServiceRequestStatus.Loading)
        {
            // Load Auftrag Subsets
            AuftragSubsetsServiceRequest.PicklistenPosId = pickDomain.PicklistenPosKey;
            AuftragSubsetsServiceRequest.SubsetNumber = SelectedSubsetNumber;
            AuftragSubsetsServiceRequest.Refresh();
        }

        // After a fresh pick AuftragInProgress is null from Reset, so this reload happens only
        // when the same pick keeps an order in progress; a new pick loads order values through
        // ServiceRequest_OnSucceeded instead.
        if (AuftragInProgress is not null
            && TeilmengeFromAuftragServiceRequest.RequestStatus == ServiceRequestStatus.Idle)
        {
            // Load Subset values from Auftrag
            TeilmengeFromAuftragServiceRequest.AuftragPosId = AuftragInProgress.AuftragPosKey;
            TeilmengeFromAuftragServiceRequest.Refresh();
        }
    }

    /// <summary>
    /// Number of subsets picked, compared against ZugeschnitteneStuekzahl in SetSubsetInProgress.
    /// </summary>
    private decimal _gepickteStuekzahl;

    /// <inheritdoc/>
    public void Reset()
    {
        // Clearing the current order and the cut counter makes the next successful load start
        // again with SetAuftragInProgress.
        BestandServiceRequest.Reset();
        AuftragSubsetsServiceRequest.Reset();
        SubsetInputList.Clear();
        _subsetInputAuftragList.Clear();
        ZugeschnitteneStuekzahl = decimal.Zero;
        AuftragInProgress = null;
    }

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        // Removes the three handlers added in the constructor.
        base.Dispose(disposing);

        AuftragSubsetsServiceRequest.OnSucceeded -= ServiceRequest_OnSucceeded;
        BestandServiceRequest.OnSucceeded -= ServiceRequest_OnSucceeded;
        TeilmengeFromAuftragServiceRequest.OnSucceeded -= TeilmengeFromAuftragServiceRequest_OnSucceeded;
    }


    /// <summary>
    /// Handles ServiceRequest Success
    /// </summary>
    private void ServiceRequest_OnSucceeded()
    {
        // Runs only when the stock result exists, at least one order has loaded and no order is
        // chosen yet, so the arrival order of the two requests does not matter; an empty order
        // list does nothing.
        if (BestandServiceRequest.Result is not null
            && AuftragSubsetsServiceRequest.ResultList?.Count > 0
            && AuftragInProgress == null)
        {
            SetAuftragInProgress();
        }
    }

    /// <summary>
    /// Handles Teilmenge from Auftrag subset values Success
    /// </summary>
    private void TeilmengeFromAuftragServiceRequest_OnSucceeded()
    {
        // The order's values are needed by InputMatchAuftrag, so the search for a fitting piece
        // starts only once they have arrived.
        FindNewSubsetInProgress();
    }

    /// <summary>
    /// Adds current Auftrag input to list of all subset inputs
    /// </summary>
    private void AddAuftragInputToList(List<ArtikelSubsetValue> subsetValues)
    {
        // A piece inherits the index of the piece in progress; a fresh stock subset uses the
        // counter, which callers have already incremented, so the first fresh subset gets index 1.
        var originalSubsetIndex = SubsetInputInProgress?.OriginalSubsetIndex ?? Convert.ToInt32(ZugeschnitteneStuekzahl);

        // Adds +1 to current auftrag meneg
        AuftragInProgress!.AddMenge();

        // The piece goes to the order list rather than SubsetInputList, so it can no longer be
        // chosen for another order.
        var pickInput = new SubsetPickInput(AuftragInProgress, originalSubsetIndex, subsetValues);
        _subsetInputAuftragList.Add(pickInput);

        // Either continues with the same order while it is unfinished or moves to the next one.
        SetAuftragInProgress();
    }

    /// <summary>
    /// Calculates SubsetValues of 1 new subset (CutTo parameter) and saves it in list of all subset inputs
    /// </summary>
    /// <param name="subsetValues">Subset values from the input</param>
    private SubsetPickInput AddInputToList(List<ArtikelSubsetValue> subsetValues)
    {
        // Same index rule as in AddAuftragInputToList, so every piece cut from one stock subset
        // shares its OriginalSubsetIndex.
        var originalSubsetIndex = SubsetInputInProgress?.OriginalSubsetIndex ?? Convert.ToInt32(ZugeschnitteneStuekzahl);

        var subsetStock = BestandServiceRequest.Result;
        // The dimension string is built from the stock result together with the new values, and
        // the formula service's result for the same pair is passed to the new input.
        var dimension = TeilmengenUtils.GenerateDimensionen(subsetStock, subsetValues);

        // The piece stays in SubsetInputList and can be chosen for later orders; it is returned so
        // the caller can make it the input in progress.
        var pickInput = new SubsetPickInput(_formulaService.Calculate(subsetStock, subsetValues), dimension, originalSubsetIndex, subsetValues);
        SubsetInputList.Add(pickInput);

        return pickInput;
    }

    /// <summary>
    /// Sets first Auftrag as AuftragInProgress
    /// </summary>
    private void SetAuftragInProgress()
    {
        // Raised first so listeners can refresh the order list, for example after AddMenge changed
        // the current order.
        AuftragListChanged?.Invoke();

        // The current order is kept until it reports IsFinished.
        if (AuftragInProgress is null || AuftragInProgress.IsFinished)
        {
            // Takes the first unfinished order in result order; the piece search follows
            // asynchronously from the Teilmenge request's success handler.
            var auftrag = AuftragSubsetsServiceRequest.ResultList?.FirstOrDefault(i => !i.IsFinished);

            if (auftrag is not null)
            {
                // Load Subset values from Auftrag
                AuftragInProgress = auftrag;
                TeilmengeFromAuftragServiceRequest.AuftragPosId = auftrag.AuftragPosKey;
                TeilmengeFromAuftragServiceRequest.Refresh();
            }
            else
            {
                // With no unfinished order left, SetSubsetInProgress(null) takes its last branch
                // and clears SubsetDimensionInProgress.
                AuftragInProgress = null;
                SetSubsetInProgress(null);
            }
        }
        else
        {
            // The order's values are already loaded, so the search can run right away.
            FindNewSubsetInProgress();
        }
    }

    /// <summary>
    /// Finds next subset for testing
    /// </summary>
    private void FindNewSubsetInProgress()
    {
        if (AuftragInProgress is not null)
        {
            // Only pieces with a factor at least the order's qualify, smallest first, and the
            // first whose values cover the order wins. Example: order factor 2 and pieces with
            // factors 1.5, 3 and 2.5 give the order 2.5, then 3. A null result leads to a fresh
            // subset or to the finish path.
            var subset = SubsetInputList.Where(i => i.BestandFactor >= AuftragInProgress.BestandFactor)
                                        .OrderBy(i => i.BestandFactor)
                                        .FirstOrDefault(i => InputMatchAuftrag(i.SubsetValues));

            SetSubsetInProgress(subset);
        }
    }

    /// <summary>
    /// Sets subset to test
    /// </summary>
    private void SetSubsetInProgress(SubsetPickInput? subsetInput)
    {
        // A null input means no remaining piece fits, and the branches below decide between
        // offering a fresh stock subset and finishing.
        SubsetInputInProgress = subsetInput;
        if (subsetInput is not null)
        {
            SubsetDimensionInProgress = subsetInput.SubsetValues;
        }
        else if (AuftragInProgress is not null)
        {
            // Needs to create new subset
            // Check if normal subset is needed
            if (ZugeschnitteneStuekzahl < _gepickteStuekzahl)
            {
                // By default, only subset quantity can be added if possible
                // Fill SubsetDimensionInProgress with Subset Value for input
                SubsetDimensionInProgress = BestandServiceRequest.Result!.StockValues.Select(v =>
                                             new ArtikelSubsetValue()
                                             {
                                                 DimensionKey = v.DimensionKey,
                                                 MeasurementUnitKey = v.MeasurementUnitKey,
                                                 Value = v.Value
                                             })
                                             .ToList();
            }
            else
            {
                // If picked quantity is higher then Auftrag, then user can add more subsets with Fehlmenge remark
                SubsetDimensionInProgress = null;

                // With the feature, the finish path runs at once with fehlmenge true; otherwise an
                // alert asks first, accepting finishes with fehlmenge false, and cancelling leaves
                // SubsetDimensionInProgress null.
                if (_userState.CanServerSupportFeature(FeatureFlags.TeilmengenNeuReservieren))
                {
                    SetSubsetValues(true);
                }
                else
                {
                    // Display alert to ask if user wants to add Fehlmenge subsets
                    _alertService.DisplayAlert(_localizationProvider.Localize("AuftragZuschnitt_FehlmengeAuftragAlert_Title"),
                                               _localizationProvider.Localize("AuftragZuschnitt_FehlmengeAuftragAlert_Message"),
                                               _localizationProvider.Localize("AuftragZuschnitt_FehlmengeAuftragAlert_Accept"),
                                               () => SetSubsetValues(false),
                                               _localizationProvider.Localize("AuftragZuschnitt_FehlmengeAuftragAlert_Cancel"),
                                               null);
                }
            }
        }
        else
        {
            // No order is left, so there is nothing to enter.
            SubsetDimensionInProgress = null;
        }

        // Notifies about changes, so SubsetDimensionInProgress can be displayed
        SubsetInProgressIsChanged?.Invoke();
    }

    /// <summary>
    /// Checks if input value has enough Value for current Auftrag
    /// </summary>
    private bool InputMatchAuftrag(IReadOnlyList<ArtikelSubsetValue> subsetsInput)
    {
        // Values are compared by position, so both lists must list their dimensions in the same
        // order. Example: order [100, 50] with input [120, 50] matches, while [120, 40] does not;
        // missing data or differing counts never match.
        var auftragValues = TeilmengeFromAuftragServiceRequest.ResultList;
        if (auftragValues is null
            || subsetsInput is null
            || auftragValues.Count != subsetsInput.Count)
        {
            return false;
        }

        for (var i = 0; i < auftragValues.Count; i++)
        {
            var value = auftragValues[i];
            if (subsetsInput[i].Value < value.Value)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Sets subset values to be entered by user
    /// </summary>
    /// <param name="fehlmenge">Makes the subsets fehlmengen subsets</param>
    private void SetSubsetValues(bool fehlmenge)
    {
        // Order-assigned pieces come first, followed by the remaining ones.
        var allSubsets = new List<SubsetPickInput>();
        allSubsets.AddRange(_subsetInputAuftragList);
        allSubsets.AddRange(SubsetInputList);

        // AllFinished is invoked without a null check, so it must be set before any path reaches
        // this call.
        AllFinished!(ZugeschnitteneStuekzahl, allSubsets, fehlmenge);
    }

    /// <inheritdoc/>
    public void ConfirmZuschnitt(int dimensionKey, decimal auftragValue, decimal restValue, int measurementUnitKey, bool finish)
    {
        // Splits the values in progress along dimensionKey into an order part and a rest part;
        // every other dimension is copied unchanged into both parts.
        var subsetStock = BestandServiceRequest.Result;

        var subsetValuesForAuftrag = new List<ArtikelSubsetValue>();
        var subsetValuesRest = new List<ArtikelSubsetValue>();
        bool needFehlmenge = false;

        // Requires a subset in progress with values, as set by SetSubsetInProgress.
        foreach (var originalValue in SubsetDimensionInProgress!)
        {
            var valueAuftrag = new ArtikelSubsetValue { DimensionKey = originalValue.DimensionKey };
            var valueRest = new ArtikelSubsetValue { DimensionKey = originalValue.DimensionKey };

            if (originalValue.DimensionKey != dimensionKey)
            {
                // "Normal" value, not edited
                valueAuftrag.Value = originalValue.Value;
                valueRest.Value = originalValue.Value;
                valueAuftrag.MeasurementUnitKey = originalValue.MeasurementUnitKey;
                valueRest.MeasurementUnitKey = originalValue.MeasurementUnitKey;
            }
            else
            {
                // Recalculate if measureMentUnit changed
                if (measurementUnitKey != originalValue.MeasurementUnitKey)
                {
                    // Converts the entered values into the original unit by the ratio of the unit
                    // factors. Example: a selected factor of 10 against an original factor of 1000
                    // turns 250 into 2.5. First throws if a unit key is missing from the stock.
                    var selectedMeasurementUnit = subsetStock!.MeasurementUnits.First(m => m.Key == measurementUnitKey);
                    var measureMentUnit = subsetStock.MeasurementUnits.First(m => m.Key == originalValue.MeasurementUnitKey);
                    var factor = selectedMeasurementUnit.Factor / measureMentUnit.Factor;

                    auftragValue *= factor;
                    restValue *= factor;
                }


                // Flags a mismatch when the two parts do not add up to the original. Example: 1000
                // split into 600 and 390 passes, while 600 and 380 sets needFehlmenge.
                if ((originalValue.Value - auftragValue) != restValue)
                {
                    needFehlmenge = true;
                }

                valueAuftrag.Value = auftragValue;
                valueRest.Value = restValue;
                // Both parts keep the original unit, because the values have already been
                // converted into it.
                valueAuftrag.MeasurementUnitKey = originalValue.MeasurementUnitKey;
                valueRest.MeasurementUnitKey = originalValue.MeasurementUnitKey;
            }

            subsetValuesForAuftrag.Add(valueAuftrag);
            subsetValuesRest.Add(valueRest);
        }

        // A null input in progress means a fresh stock subset is being cut, so it is counted;
        // otherwise the piece being cut is replaced by its parts.
        if (SubsetInputInProgress == null)
        {
            ZugeschnitteneStuekzahl++;
        }
        else
        {
            SubsetInputList.Remove(SubsetInputInProgress);

            if (needFehlmenge)
            {
                // On a mismatch, other pieces cut from the same stock subset are looked up, and
                // the alert offers to set their cut dimension to the sum of the two entered parts.
                var subsetsWithSameOriginalSubset = SubsetInputList.Where(s => s.OriginalSubsetIndex == SubsetInputInProgress.OriginalSubsetIndex).ToList();
                if (subsetsWithSameOriginalSubset.Any())
                {
                    var subsetDimensionen = string.Join(",", subsetsWithSameOriginalSubset.Select(s => s.SubsetDimensionen));
                    var originalValue = restValue + auftragValue;
                    var dimension = subsetStock!.StockValues.First(v => v.DimensionKey == dimensionKey);
                    var measurementUnit = subsetStock.MeasurementUnits.First(m => m.Key == dimension.MeasurementUnitKey);

                    _alertService.DisplayAlert(_localizationProvider.Localize("AuftragZuschnitt_ZuschnittAnpassenAlert_Title"),
                                               _localizationProvider.Localize("AuftragZuschnitt_ZuschnittAnpassenAlert_Message", subsetDimensionen, dimension.DisplayName, _mengeFormatter.FormatMenge(originalValue), measurementUnit.UnitCode),
                                               _localizationProvider.Localize("AuftragZuschnitt_ZuschnittAnpassenAlert_Accept"),
                                               () =>
                                               {
                                                   // Runs only when the alert is accepted. Setting
                                                   // SubsetInputInProgress to each sibling makes
                                                   // AddInputToList reuse that sibling's
                                                   // OriginalSubsetIndex, and the value is changed in
                                                   // place on the sibling's own list before the piece
                                                   // is recomputed.
                                                   var previousSubsetInput = SubsetInputInProgress;
                                                   foreach (var subsetWithSameOriginal in subsetsWithSameOriginalSubset)
                                                   {
                                                       SubsetInputList.Remove(subsetWithSameOriginal);
                                                       SubsetInputInProgress = subsetWithSameOriginal;
                                                       var subsetsWithOriginalValue = subsetWithSameOriginal.SubsetValues;
                                                       subsetsWithOriginalValue.First(v => v.DimensionKey == dimensionKey).Value = originalValue;
                                                       AddInputToList(subsetWithSameOriginal.SubsetValues);
                                                   }
                                                   // If the piece in progress was itself replaced, a
                                                   // new fitting piece is searched; otherwise the
                                                   // earlier piece is restored.
                                                   if (previousSubsetInput is not null && subsetsWithSameOriginalSubset.Contains(previousSubsetInput))
                                                   {
                                                       FindNewSubsetInProgress();
                                                   }
                                                   else
                                                   {
                                                       SubsetInputInProgress = previousSubsetInput;
                                                       SubsetInProgressIsChanged?.Invoke();
                                                   }
                                                   SubsetInputListChanged?.Invoke();
                                               },
                                               _localizationProvider.Localize("AuftragZuschnitt_ZuschnittAnpassenAlert_Cancel"),
                                               null);
                }
            }
        }

        // Add input for Rest Value
        if (restValue > decimal.Zero)
        {
            // A zero rest produces no piece.
            AddInputToList(subsetValuesRest);
        }

        if (finish)
        {
            // The order part is assigned and the flow moves on to the next piece or order.
            AddAuftragInputToList(subsetValuesForAuftrag);
            AuftragZuschneidenFinished?.Invoke();
        }
        else
        {
            // Without finish, the order part becomes a new remaining piece and the input in
            // progress, so the next confirmation works on it.
            var pickInput = AddInputToList(subsetValuesForAuftrag);
            SetSubsetInProgress(pickInput);
        }

        SubsetInputListChanged?.Invoke();
    }

    /// <inheritdoc/>
    public void SetSubsetValues()
    {
        // Fehlmenge is set only when the server supports the feature and an order is still in
        // progress.
        SetSubsetValues(_userState.CanServerSupportFeature(FeatureFlags.TeilmengenNeuReservieren) && AuftragInProgress is not null);
    }

    /// <inheritdoc/>
    public void ConfirmSubsetInProgress()
    {
        if (AuftragInProgress is not null)
        {
            // A fresh stock subset has no input yet, so its factor comes from the stock result.
            var bestandFactor = SubsetInputInProgress?.BestandFactor ?? BestandServiceRequest.Result!.Factor;
            
            // Check if input match Auftrag
            if (AuftragInProgress.BestandFactor == bestandFactor)
            {
                // Counts a fresh stock subset; an existing piece is removed, since it now belongs
                // to the order.
                if (SubsetInputInProgress == null)
                {
                    ZugeschnitteneStuekzahl++;
                }
                else
                {
                    SubsetInputList.Remove(SubsetInputInProgress);
                    SubsetInputListChanged?.Invoke();
                }

                // Assigns the whole piece with its values as shown to the user.
                AddAuftragInputToList(SubsetDimensionInProgress!);
            }
            else
            {
                // Any differing factor, larger or smaller, asks for a cut instead of an
                // assignment.
                AuftragZuschneidenRequested?.Invoke();
            }
        }
    }

    /// <inheritdoc/>
    public void RemoveSubsetInput(string subsetDimensionen)
    {
        // Removes every piece with the same dimension string, not just one of them.
        SubsetInputList.RemoveAll(i => i.SubsetDimensionen == subsetDimensionen);
        SubsetInputListChanged?.Invoke();
    }

    /// <inheritdoc/>
    public void EditSubsetInput(string subsetDimensionen)
    {
        // Collects all pieces sharing the dimension string; First throws if there are none.
        var subsets = SubsetInputList.Where(i => i.SubsetDimensionen == subsetDimensionen).ToList();
        var firstSubset = subsets.First();

        // Total count of the matching pieces, so the editor can show how many share these
        // dimensions.
        Stueckzahl = subsets.Sum(i => i.Stueckzahl);

        SetSubsetInProgress(firstSubset);
        EditSubsetRequested?.Invoke(firstSubset.SubsetValues);
    }

    /// <inheritdoc/>
    public void SubsetInputFinished(SubsetInputResult subsetInput)
    {
        // Replaces at most as many pieces as were entered and as exist. Example: three matches and
        // a count of 2 replace the first two, each keeping its OriginalSubsetIndex and moving to
        // the end of the list.
        var subsetsToEdit = SubsetInputList.Where(i => i.SubsetDimensionen == SubsetInProgress).ToList();
        var stuekzahl = Math.Min(subsetInput.Stueckzahl, subsetsToEdit.Count);
        for (var i = 0; i < stuekzahl; i++)
        {
            SubsetInputList.Remove(subsetsToEdit[i]);
            SubsetInputList.Add(new SubsetPickInput(subsetInput, subsetsToEdit[i].OriginalSubsetIndex));
        }

        SubsetInputListChanged?.Invoke();
        // The changed values may now fit the current order, so the search runs again.
        FindNewSubsetInProgress();
        EditSubsetFinished?.Invoke();
    }
}
