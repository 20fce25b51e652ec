/*
 * Collects one article entry for a warehouse booking: an article number that is typed or scanned,
 * then charge, Mhd, serial numbers, subset values, and a quantity held by a child
 * MengenEingabeViewModel. SubmitArtikel resolves the article from ResolvedArtikel, the loaded
 * lists or FindArtikelServiceRequest. ContinueWithArtikel then checks each required input in turn.
 * Any missing or invalid input stops the flow with an event, a focus change or a popup, and the
 * popup callbacks resume it with the same ResolvedArtikel. A complete entry is delivered as a
 * WarenBuchungArtikel through OnFinished. ValidMhdChargeCombinations drives a picker whose
 * selection fills charge, Mhd and subset and caps the quantity.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.Domain.EAN128;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Localization;
using BaseViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
	/// <summary>
	/// TArtikel is the article type that searches return and OnFinished receives. Whether
	/// TArtikelInfo derives from WarenBuchungArtikelInfoWithSeriennummer decides if the serial
	/// number step runs at all.
	/// </summary>
	public class ArtikelEingabeViewModel<TArtikel, TArtikelInfo> : BaseViewModel, IArtikelEingabeViewModel, ISubsetInputViewModel
		where TArtikel : CYLATRO.WMS.MobileApp.Model.Artikel.Artikel
		where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
	{
		private const string FindArtikelProgressDialogId = "ArtikelEingabeViewModel.FindArtikel";

		private readonly IDateTimeParser _dateTimeParser;
		private readonly IMengeParser _mengeParser;
		private readonly IPopupService _popupService;
		private readonly IUserState _userState;

		private bool _areEditControlsEnabled;
		private string _artikelNummer;
		private string _charge;
		private string _artikelNummerPlaceholder;
		private bool _isChargeVisible;
		private bool _isMhdVisible;
		private string _comment;
		private decimal? _geforderteMenge;
		private TArtikel _editArtikel;
		private bool _isArtikelNumberEntryEnabled;
		private string _mhdText;
		private List<ArtikelAufWarenLagerPlatzItem> _validMhdChargeCombinations;
		private bool _isCommentVisible;
		private List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>> _validMhdChargeCombinationViewModels;
		private bool _isMhdChargeCombinationPickerVisible;
		private DateTime? _mhd;
		private MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> _selectedMhdChargeCombination;
		private string _mhdChargeCombinationTitle;
		private string _submitArtikelButtonText;
		private string _subsetNumber;
		private string _subsetDimensionen;

		public bool ResetEnableMengenEingabeWhenArtikelNummerChanged { get; set; } = true;

		public bool ResetValidMhdChargeCombinationsWhenArtikelNummerChanged { get; set; } = true;

		public bool HandleArtikelFaktor { get; set; } = true;

		public event Action<NotFoundException> OnNotFoundException;

		public event Action<TArtikel> OnStoppedDueToWrongOrMissingInput;

		public event Action OnStoppedDueToMissingLizenz;

		public event Action<IEnumerable<Model.Artikel.Artikel>, Action<Model.Artikel.Artikel>> OnStoppedDueToNotDistinctArtikel;

		public Action<WarenBuchungArtikel<TArtikel, TArtikelInfo>> OnFinished { get; set; }

		public ILoadedArtikelContainer<TArtikel> LoadedArtikelContainer { get; set; }

		public string ArtikelNummerTitle { get; }

		public Action<Model.Artikel.Artikel> SetValidMhdChargeCombinations { get; set; }

		public bool DoCheckForMhdLizenz { get; set; }

		public bool RequiresMhdInput { get; set; }

		public IFindArtikelByArtikelSpeicherServiceRequest<TArtikel> FindArtikelServiceRequest { get; set; }

		public bool RequiresChargeInput { get; set; }

		public bool RequiresAlwaysSeriennummerInput { get; set; }

		public RelayCommand InsertInArtikelNummerEntryCommand { get; set; }
		public bool ProofMhdChargeIsAvailable { get; set; }

		public List<ArtikelSubsetValue> SubsetValues { get; set; }

		public string CommentTitle { get; }

		public string ChargeTitle { get; }

		public string MhdTitle { get; }

		public ObservableRangeCollection<EnteredSeriennummer> Seriennummern { get; }

		public bool RequiresTeilmengenInput { get; set; }

		public RelayCommand SubmitArtikelCommand { get; }

		public MengenEingabeViewModel MengenEingabeViewModel { get; }

		public bool AreEditControlsEnabled 
		{
			get => _areEditControlsEnabled;

			set
			{
				// Set returns true only on a real change. Number entry enablement depends on both
				// this flag and EditArtikel, so it is recomputed here.
				if (Set(ref _areEditControlsEnabled, value))
				{
					UpdateIsArtikelNumberEntryEnabled();
				}
			}
		}

		public string SubmitArtikelButtonText
		{
			get => _submitArtikelButtonText;
			set => Set(ref _submitArtikelButtonText, value);
		}

		public string ArtikelNummerPlaceholder
		{
			get => _artikelNummerPlaceholder;
			set => Set(ref _artikelNummerPlaceholder, value);
		}

		public List<ArtikelAufWarenLagerPlatzItem> ValidMhdChargeCombinations
		{
			get => _validMhdChargeCombinations;

			set
			{
				// This is assigned without Set, so every assignment rebuilds the picker, even with
				// the same list. Rebuilding the view models selects their first entry and applies
				// it. Visibility and the title are updated afterwards.
				_validMhdChargeCombinations = value;

				UpdateValidMhdChargeCombinationsViewModel();
				UpdateCombinationPickerVisibility();
				UpdateMhdChargeCombinationTitle();

				// Only null removes the quantity cap. An empty list yields no selection, applies
				// nothing and leaves MaxMenge as it was.
				if (value == null)
				{
					MengenEingabeViewModel.MaxMenge = null;
				}
			}
		}

		public decimal? GeforderteMenge
		{
			get => _geforderteMenge;
			set => Set(ref _geforderteMenge, value);
		}

		public string ArtikelNummer
		{
			get => _artikelNummer;
			set
			{
				// While a popup covers this view, the value is refused. PropertyChanged is still
				// raised so the bound entry shows the stored number again.
				if (IsHiddenByPopup())
				{
					OnPropertyChanged(nameof(ArtikelNummer));
					return;
				}

				SetArtikelNummer(value);
			}
		}

		public void SetArtikelNummer(string value)
		{
			// When HandleInput rejects the value, the resolved article and the detail fields stay
			// untouched.
			if (!HandleInput(ref _artikelNummer, value, SubmitArtikelCommand, nameof(ArtikelNummer)))
			{
				return;
			}

			// A changed number invalidates the earlier resolution, so the next submit searches
			// again instead of resuming.
			ResolvedArtikel = null;
			if (ResetValidMhdChargeCombinationsWhenArtikelNummerChanged)
			{
				ValidMhdChargeCombinations = null;
			}
			// This is checked after the list reset above. With that reset enabled, the picker is
			// already hidden here and the details of the previous article are cleared. Otherwise
			// values taken from the selected combination are kept.
			if (!_isMhdChargeCombinationPickerVisible)
			{
				Charge = string.Empty;
				SubsetNumber = string.Empty;
				SubsetDimensionen = string.Empty;
				IsChargeVisible = false;
				Mhd = null;
				IsMhdVisible = false;
				Seriennummern.Clear();
			}
			// Re-enables quantity entry that SetValuesFromArtikel may have locked at 1 for the
			// previous article.
			if (ResetEnableMengenEingabeWhenArtikelNummerChanged)
			{
				ResetEnableMengenEingabe();
			}
		}

		public bool IsArtikelNumberEntryEnabled
		{
			get => _isArtikelNumberEntryEnabled;

			set => Set(ref _isArtikelNumberEntryEnabled, value);
		}

		public string Comment
		{
			get => _comment;
			set => Set(ref _comment, value);
		}

		public bool IsCommentVisible
		{
			get => _isCommentVisible;
			set => Set(ref _isCommentVisible, value);
		}

		public string Charge
		{
			get => _charge;
			// Like MhdText, this goes through HandleInput rather than Set. Typing here does not
			// revalidate the article until the next submit.
			set => HandleInput(ref _charge, value);
		}

		public string SubsetNumber
		{
			get => _subsetNumber;
			private set => Set(ref _subsetNumber, value);
		}

		public string SubsetDimensionen
		{
			get => _subsetDimensionen;
			set => Set(ref _subsetDimensionen, value);
		}

		public bool IsChargeVisible
		{
			get => _isChargeVisible;
			set => Set(ref _isChargeVisible, value);
		}

		public bool IsMhdChargeCombinationPickerVisible
		{
			get => _isMhdChargeCombinationPickerVisible;
			set
			{
				Set(ref _isMhdChargeCombinationPickerVisible, value);

				// The picker replaces the separate charge and Mhd fields. Pending focus on either
				// field moves to the picker, and the desired focus returns to the article number.
				if (value)
				{
					IsChargeVisible = false;
					IsMhdVisible = false;

					if (DesiredFocusIdentifier is "Charge" or "MhdText")
					{
						SetFocus(nameof(ValidMhdChargeCombinationViewModels));
						DesiredFocusIdentifier = nameof(ArtikelNummer);
					}
				}
			}
		}

		public DateTime? Mhd
		{
			get => _mhd;
			set
			{
				// Only a real change regenerates MhdText as a short date, and null gives an empty
				// string. The reverse direction, text to Mhd, happens by parsing in
				// ContinueWithArtikel.
				if (Set(ref _mhd, value))
				{
					MhdText = _mhd.HasValue ? DateTimeFormatter.ToShortDate(_mhd.Value) : string.Empty;
				}
			}
		}

		public string MhdText
		{
			get => _mhdText;
			set => HandleInput(ref _mhdText, value);
		}

		public bool IsMhdVisible
		{
			get => _isMhdVisible;
			set => Set(ref _isMhdVisible, value);
		}

		public decimal Stueckzahl
		{
			// There is no own field: the quantity lives in the child view model's Menge.
			get => MengenEingabeViewModel.Menge;
			set
			{
				MengenEingabeViewModel.Menge = value;
				// IsSubmitArtikelButtonEnabled depends on the quantity, so the command's enabled
				// state is refreshed.
				SubmitArtikelCommand.OnCanExecuteChanged();
			}
		}

		public List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>> ValidMhdChargeCombinationViewModels
		{
			get => _validMhdChargeCombinationViewModels;

			private set
			{
				// A new list selects its first entry and applies it. A null list clears the
				// selection, which applies nothing.
				if (Set(ref _validMhdChargeCombinationViewModels, value))
				{
					SetSelectedMhdChargeCombinationInternal(value?.FirstOrDefault());
				}
			}
		}

		public string MhdChargeCombinationTitle
		{
			get => _mhdChargeCombinationTitle;
			set => Set(ref _mhdChargeCombinationTitle, value);
		}

		public MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> SelectedMhdChargeCombination
		{
			get => _selectedMhdChargeCombination;

			set
			{
				// A null coming from the binding is ignored, so the picker clearing its selection
				// does not drop the chosen combination. Null is only set internally.
				if (value != null)
				{
					SetSelectedMhdChargeCombinationInternal(value);
				}
			}
		}

		public int ArtikelId => ResolvedArtikel as KeyObject is not null
			? ((KeyObject)ResolvedArtikel).Key
			: 0;

		protected TArtikel ResolvedArtikel { get; private set; }

		private TArtikel EditArtikel
		{
			get => _editArtikel;

			set
			{
				// Editing an existing entry while edit controls are enabled locks the article
				// number entry.
				if (Set(ref _editArtikel, value))
				{
					UpdateIsArtikelNumberEntryEnabled();
				}
			}
		}

		public ArtikelEingabeViewModel(IBaseViewModelParams parameters, 
			IDateTimeParser dateTimeParser, 
			IMengeParser mengeParser, 
			IUserState userState, 
			IPopupService popupService
			) 
			: base(parameters)
		{
			_dateTimeParser = dateTimeParser ?? throw new ArgumentNullException(nameof(dateTimeParser));
			_mengeParser = mengeParser ?? throw new ArgumentNullException(nameof(mengeParser));
			_userState = userState ?? throw new ArgumentNullException(nameof(userState));
			_popupService = popupService ?? throw new ArgumentNullException(nameof(popupService));

			// Menge changes of the child are forwarded as Stueckzahl changes. The handler is
			// removed again in Dispose.
			MengenEingabeViewModel = CreateViewModel<MengenEingabeViewModel>();
			MengenEingabeViewModel.PropertyChanged += MengenEingabeViewModel_PropertyChanged;

			// All checks start enabled. Reset restores only RequiresChargeInput and
			// RequiresMhdInput; the other flags keep whatever the owner set.
			DoCheckForMhdLizenz = true;
			RequiresChargeInput = true;
			RequiresMhdInput = true;
			RequiresTeilmengenInput = true;

			ArtikelNummerTitle = LocalizationProvider.Localize("ArtikelEingabe_Artikelnummer");
			ArtikelNummerPlaceholder = LocalizationProvider.Localize("ArtikelEingabe_Artikelnummer_Placeholder");
			CommentTitle = LocalizationProvider.Localize("ArtikelEingabe_Comment");
			ChargeTitle = LocalizationProvider.Localize("ArtikelEingabe_Charge");
			MhdTitle = LocalizationProvider.Localize("ArtikelEingabe_MHD");
			SubmitArtikelButtonText = LocalizationProvider.Localize("ArtikelEingabe_Submit_Artikelnummer_Button_Title");
			SubmitArtikelCommand = CreateCommand(SubmitArtikel, IsSubmitArtikelButtonEnabled);

			Seriennummern = new ObservableRangeCollection<EnteredSeriennummer>();
			// AreEditControlsEnabled starts false, so the number entry starts enabled.
			UpdateIsArtikelNumberEntryEnabled();

			DesiredFocusIdentifier = nameof(ArtikelNummer);
		}

		public override void OnAppearing()
		{
			base.OnAppearing();

			// FindArtikelServiceRequest must be assigned before the view appears for its results
			// to reach this view model. The handlers are attached on each appearance and detached
			// in OnDisappearing, so they do not pile up.
			if (FindArtikelServiceRequest != null)
			{
				FindArtikelServiceRequest.OnIsRefreshingChanged += ArtikelSearchServiceRequest_OnIsRefreshingChanged;
				FindArtikelServiceRequest.OnSucceeded += ArtikelSearchServiceRequest_OnSucceeded;
				FindArtikelServiceRequest.OnThrewException += ArtikelSearchServiceRequest_OnThrewException;
			}
		}

		public override void OnDisappearing()
		{
			base.OnDisappearing();

			if (FindArtikelServiceRequest != null)
			{
				// Any search still running is cancelled before the handlers from OnAppearing are
				// detached.
				FindArtikelServiceRequest.Cancel();
				FindArtikelServiceRequest.OnIsRefreshingChanged -= ArtikelSearchServiceRequest_OnIsRefreshingChanged;
				FindArtikelServiceRequest.OnSucceeded -= ArtikelSearchServiceRequest_OnSucceeded;
				FindArtikelServiceRequest.OnThrewException -= ArtikelSearchServiceRequest_OnThrewException;
			}
		}

		public override void Reset()
		{
			base.Reset();

			// The quantity is reset first. SetArtikelNummer(empty) then clears details while the
			// picker is hidden and re-enables quantity entry. Clearing the combinations afterwards
			// hides the picker and removes the quantity cap.
			MengenEingabeViewModel?.Reset();
			SetArtikelNummer(string.Empty);

			RequiresChargeInput = true;
			RequiresMhdInput = true;

			ValidMhdChargeCombinations = null;
			GeforderteMenge = null;
			EditArtikel = null;
			Comment = string.Empty;

			// Focus returns to the number entry, ready for the next article.
			SetFocusAndDesiredIdentifier(nameof(ArtikelNummer));
		}

		public override bool SetFocus(string identifier)
		{   
			// The base is tried first. Otherwise the identifier is passed to the quantity child,
			// so its fields can be focused through this view model.
			if (base.SetFocus(identifier))
			{
				return true;
			}

			return MengenEingabeViewModel?.SetFocus(identifier) ?? false;
		}

		public bool IsSubmitArtikelButtonEnabled()
		{
			// Blocks only a blank number combined with a positive quantity. A blank number with
			// quantity 0 is allowed, as is "A1" with 5. Scans bypass this check entirely.
			if (string.IsNullOrWhiteSpace(ArtikelNummer) && Stueckzahl > 0)
			{
				return false;
			}

			return true;
		}

		public void SetValuesFromBuchungArtikel(WarenBuchungArtikel<TArtikel, TArtikelInfo> buchungArtikel, bool mengenEingabeDisabledForArtikelWithSeriennummerverfolgung = false, bool setMenge = true)
		{
			// EditArtikel is set first so the number entry locks. SetArtikelNummer falls back to
			// Name when Nummer is empty, and it clears ResolvedArtikel. ResolvedArtikel is
			// restored at the end, so the next submit resumes with this article without searching.
			EditArtikel = buchungArtikel.Artikel;
			SetArtikelNummer(string.IsNullOrEmpty(buchungArtikel.Artikel.Nummer) ? buchungArtikel.Artikel.Name : buchungArtikel.Artikel.Nummer);
			Charge = buchungArtikel.ArtikelInfo.Charge;
			SubsetNumber = buchungArtikel.ArtikelInfo.SubsetNumber;
			SubsetDimensionen = buchungArtikel.ArtikelInfo.SubsetDimensionen;
			// DateTime.MinValue stands for "no Mhd stored" and becomes null.
			Mhd = buchungArtikel.ArtikelInfo.Mhd > DateTime.MinValue ? buchungArtikel.ArtikelInfo.Mhd : null;
			IsChargeVisible = buchungArtikel.Artikel.IsChargeArtikel;
			IsMhdVisible = buchungArtikel.Artikel.IsMhdArtikel;
			// AddRange appends to whatever SetArtikelNummer left in the collection. It does not
			// clear it first.
			if (buchungArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer buchungArtikelInfoWithSeriennummer)
			{
				Seriennummern.AddRange(buchungArtikelInfoWithSeriennummer.Seriennummern, NotifyCollectionChangedAction.Add);
			}
			else
			{
				Seriennummern.Clear();
			}
			// Hides the picker after the fields were assigned. A null selection applies nothing,
			// so the values just set remain.
			ValidMhdChargeCombinations = null;
			// With setMenge false, the current quantity is kept.
			if (setMenge)
			{
				Stueckzahl = buchungArtikel.ArtikelInfo.Stueckzahl;
			}
			SetValuesFromArtikel(buchungArtikel.Artikel, mengenEingabeDisabledForArtikelWithSeriennummerverfolgung);
			ResolvedArtikel = buchungArtikel.Artikel;
		}

		public void SetValuesFromArtikel(Model.Artikel.Artikel artikel, bool mengenEingabeDisabledForArtikelWithSeriennummerverfolgung = false)
		{
			// && binds tighter than ||. The quantity is locked at 1 for serial-tracked articles
			// when the caller asks for it, or when the user has quantity entry disabled and the
			// article is not divisible.
			if (mengenEingabeDisabledForArtikelWithSeriennummerverfolgung && artikel.IsSeriennummerverfolgung
				|| !_userState.IsMengenEingabeEnabled && !artikel.IsTeilbar)
			{
				MengenEingabeViewModel.Menge = 1;
				MengenEingabeViewModel.IsEnabled = false;
				return;
			}

			MengenEingabeViewModel.IsEnabled = true;
		}

		public void AdjustMengeAccordingToMode(decimal menge, decimal stueckzahl = 0, bool isMaxMenge = true)
		{
			// A locked quantity, fixed at 1 by SetValuesFromArtikel, is left alone.
			if (!MengenEingabeViewModel.IsEnabled)
			{
				return;
			}

			// The count is derived from both values. With isMaxMenge false the cap is removed, but
			// the count is still preselected.
			var anzahl = MengenUtils.GetAnzahl(stueckzahl, menge);
			decimal? maxMenge = isMaxMenge ? anzahl : null;
			MengenEingabeViewModel.MaxMenge = maxMenge;
			MengenEingabeViewModel.HandleMengenSelection(anzahl, maxMenge);
		}

		public void HandleBluetoothInputSync(string input)
		{
			// Calls the scan handler directly, without any dispatching of its own.
			HandleBluetoothInputInMainThread(input);
		}

		protected override void Dispose(bool disposing)
		{
			// The handler is detached before the child is disposed, so no forwarding happens
			// during disposal.
			if (MengenEingabeViewModel != null)
			{
				MengenEingabeViewModel.PropertyChanged -= MengenEingabeViewModel_PropertyChanged;
				MengenEingabeViewModel.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override void HandleBluetoothInputInMainThread(string input)
		{
			// The scan goes into the field that has or last had focus. Any other identifier, the
			// quantity field included, treats the scan as an article number.
			var focusIdentifier = GetCurrentOrLastFocusIdentifier();
			if (focusIdentifier is "Charge")
			{
				Charge = input;
			}
			else if (focusIdentifier is "MhdText")
			{
				MhdText = input;
			}
			else
			{
				SetArtikelNummer(input);
			}

			// Each scan submits immediately; Execute skips the CanExecute check so the submit runs
			// even without an article number.
			SubmitArtikelCommand.Execute(null, true);
		}

		protected virtual void SubmitArtikel()
		{
			TrackAnalyticsEvent(nameof(SubmitArtikel), ArtikelNummer);

			// SubmitInputCommand may consume the text itself and write back a number and quantity
			// through the callbacks. True means it handled the input, and nothing else runs.
			if (SubmitInputCommand(ArtikelNummer, SetArtikelNummer, q => Stueckzahl = q))
			{
				return;
			}

			// An EAN-128 label replaces the number with its GTIN and fills charge, Mhd, quantity
			// and serial number. Other input leaves everything unchanged.
			HandleEan128Input(ArtikelNummer);

			// ResolvedArtikel survives when an earlier pass stopped for missing input and the
			// number has not changed since. Validation then resumes without a new search.
			if (ResolvedArtikel != null)
			{
				ContinueWithArtikel(ResolvedArtikel);
				return;
			}

			// Search order: the loaded lists first, then the server search, which continues in
			// OnSucceeded. If neither is available, the input is reported as not found.
			var resultList = LoadedArtikelContainer?.FindArtikelInLoadedLists(ArtikelNummer);

			if (resultList != null && resultList.Count > 0)
			{
				ContinueWithFoundArtikelList(resultList);
			}
			else if (FindArtikelServiceRequest != null)
			{
				FindArtikelServiceRequest.SearchKeyword = ArtikelNummer;
				FindArtikelServiceRequest.Refresh();
			}
			else
			{
				// Raised as a NotFoundException so a subscriber to OnNotFoundException can react
				// in place of the global handler.
				HandleArtikelSearchException(new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound")));
			}
		}

		protected virtual void ContinueWithArtikel(TArtikel artikel)
		{
			// The article is stored before any check, so every early return can be resumed by the
			// next submit or a popup callback. It is cleared only on success.
			SetValuesFromArtikel(artikel);
			ResolvedArtikel = artikel;

			// A fractional quantity such as 1.5 on an article that is not IsTeilbar stops the
			// flow.
			if (MengenUtils.IsMengeDecimal(Stueckzahl) && !artikel.IsTeilbar)
			{
				TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_ArtikelNichtTeilbar"));
				OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
				return;
			}

			// Stock entries are narrowed step by step: by charge, then Mhd, then subset, so later
			// checks filter the earlier results. An empty list means "not loaded yet". A null list
			// means no combinations are available, and the availability checks then pass.
			var artikelListFromBestand = new List<ArtikelAufWarenLagerPlatzItem>();

			if (RequiresChargeInput && artikel.IsChargeArtikel)
			{
				// The license check is repeated inside each gated step, so it only stops articles
				// that actually need that input.
				if (IsMhdLizenzMissing())
				{
					HandleMissingMhdLizenz();
					return;
				}

				// With a blank charge, focus goes to the picker if it is shown; otherwise the
				// charge field appears and takes focus.
				if (string.IsNullOrWhiteSpace(Charge))
				{
					if (IsMhdChargeCombinationPickerVisible)
					{
						SetFocus(nameof(ValidMhdChargeCombinationViewModels));
					}
					else
					{
						IsChargeVisible = true;
						SetFocusAndDesiredIdentifier(nameof(Charge));
					}

					OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
					return;
				}

				// With stock checking on, a charge equal to the article's own charge passes
				// without a lookup. Any other charge must occur in the stock list with an exact,
				// case-sensitive match.
				if (ProofMhdChargeIsAvailable)
				{
					string chargeVonArtikel = GetChargeFromArtikel(artikel);
					string selectedCharge = Charge;
					if (chargeVonArtikel == null || !chargeVonArtikel.Equals(selectedCharge))
					{
						// If ArtikelAusListe returns null, the list stays null, the Count == 0
						// test is false, and the charge passes.
						artikelListFromBestand = ArtikelAusListe(artikel)?.Where(mhdChargen => mhdChargen.ChargeNummer.Equals(selectedCharge)).ToList();
						if (artikelListFromBestand?.Count == 0)
						{
							TextBroadcastService.Broadcast(TextBroadcastType.Error
								, LocalizationProvider.Localize("ArtikelEingabe_Charge_Invalid_Long", [selectedCharge])
								, LocalizationProvider.Localize("ArtikelEingabe_Charge_Invalid", [selectedCharge]));
							OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
							return;
						}
					}
				}
			}

			if (RequiresMhdInput && artikel.IsMhdArtikel)
			{
				if (IsMhdLizenzMissing())
				{
					HandleMissingMhdLizenz();
					return;
				}

				// With a blank Mhd text, focus goes to the picker or the Mhd field is revealed, as
				// for the charge.
				if (string.IsNullOrWhiteSpace(MhdText))
				{
					if (IsMhdChargeCombinationPickerVisible)
					{
						SetFocus(nameof(ValidMhdChargeCombinationViewModels));
					}
					else
					{
						IsMhdVisible = true;
						SetFocusAndDesiredIdentifier(nameof(MhdText));
					}

					OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
					return;
				}

				// This compares by date only. Articles without their own Mhd return
				// DateTime.MinValue, which never matches, so they are always looked up in stock.
				if (ProofMhdChargeIsAvailable && Mhd.HasValue)
				{
					DateTime? setMhd = Mhd.Value.Date;
					DateTime mhdVonArtikel = GetMhdFromArtikel(artikel);
					if (!mhdVonArtikel.Equals(setMhd))
					{
						// A charge-filtered list that is not empty is reused. An empty one means
						// nothing was loaded yet, so the full stock list is fetched.
						if (artikelListFromBestand != null && !artikelListFromBestand.Any())
							artikelListFromBestand = ArtikelAusListe(artikel);
						artikelListFromBestand = artikelListFromBestand?.Where(mhdChargen => mhdChargen.Mhd.Date.Equals(setMhd)).ToList();
						if (artikelListFromBestand?.Count == 0)
						{
							string setMhdText = DateTimeFormatter.ToShortDate(setMhd.Value);
							TextBroadcastService.Broadcast(TextBroadcastType.Error
								, LocalizationProvider.Localize("ArtikelEingabe_Mhd_Invalid_Long", [setMhdText])
								, LocalizationProvider.Localize("ArtikelEingabe_Mhd_Invalid", [setMhdText]));
							OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
							return;
						}
					}
				}
				else
				{
					// This branch runs when stock checking is off or Mhd is not set yet; no stock
					// lookup happens in that case. The text is parsed, and on failure the message
					// includes today's short date.
					DateTime? angegebenesMhd = _dateTimeParser.ParseDateString(MhdText);
					if (angegebenesMhd != null)
					{
						Mhd = angegebenesMhd.Value;
					}
					else
					{
						string aktuellesDatum = DateTimeFormatter.ToShortDate(CurrentDateProvider.Now);
						TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_Mhd_Falsches_Datum", [aktuellesDatum]));
						OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
						return;
					}
				}
				
			}

			// Only runs when TArtikelInfo can carry serial numbers, checked through its base
			// types, and the article is IsLagerArtikel.
			if (artikel.IsLagerArtikel && RequiresSeriennummerInput(typeof(TArtikelInfo)))
			{
				if (artikel.IsSeriennummerverfolgung || RequiresAlwaysSeriennummerInput)
				{
					if (IsMhdLizenzMissing())
					{
						HandleMissingMhdLizenz();
						return;
					}

					// The count is compared with a decimal quantity. Quantity 3 with 1 serial
					// opens the popup, and so does 2.5 with 2 serials. SeriennummerInputFinished
					// later resumes the flow.
					if (Seriennummern.Count < Stueckzahl)
					{
						var enterSeriennummernViewModel = ViewModelFactory.CreateViewModel<EnterSeriennummernViewModel>(this);
						enterSeriennummernViewModel.CheckVerfügbareSeriennummern = ProofMhdChargeIsAvailable;
						_popupService.DisplayPopup("EnterSeriennummern", enterSeriennummernViewModel);
						OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
						return;
					}
				}
			}

			// The whole step is skipped once SubsetDimensionen is set, either by the subset popup
			// or by a chosen combination.
			if (RequiresTeilmengenInput && artikel.IsTeilmengenArtikel && string.IsNullOrWhiteSpace(SubsetDimensionen))
			{
				// Without a subset number: focus the picker if shown, else open subset entry when
				// stock checking is off. Otherwise an error is broadcast, but only if nobody
				// listens to OnStoppedDueToWrongOrMissingInput.
				if (string.IsNullOrWhiteSpace(SubsetNumber))
				{
					if (IsMhdChargeCombinationPickerVisible)
					{
						SetFocus(nameof(ValidMhdChargeCombinationViewModels));
					}
					else if (!ProofMhdChargeIsAvailable)
					{
						var teilmengenEingabeViewModel = ViewModelFactory.CreateViewModel<TeilmengenEingabeViewModel>(this);
						_popupService.DisplayPopup("TeilmengenEingabe", teilmengenEingabeViewModel);
					}
					else if (OnStoppedDueToWrongOrMissingInput == null)
					{
						TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_TeilmengenArtikel_Einzeln_Einlagern"));
					}

					OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
					return;
				}

				// Same narrowing as for the charge and Mhd. Only stock items carry their own
				// subset number.
				if (ProofMhdChargeIsAvailable)
				{
					string subsetVonArtikel = GetSubsetNumberFromArtikel(artikel);
					string selectedSubset = SubsetNumber;
					if (subsetVonArtikel == null || !subsetVonArtikel.Equals(selectedSubset))
					{
						if(artikelListFromBestand != null && !artikelListFromBestand.Any())
							artikelListFromBestand = ArtikelAusListe(artikel);
						artikelListFromBestand = artikelListFromBestand?.Where(mhdChargen => mhdChargen.SubsetNumber.Equals(selectedSubset)).ToList();
						if (artikelListFromBestand?.Count == 0)
						{
							TextBroadcastService.Broadcast(TextBroadcastType.Error
								,LocalizationProvider.Localize("ArtikelEingabe_Subset_Invalid_Long", [selectedSubset])
								, LocalizationProvider.Localize("ArtikelEingabe_Subset_Invalid", [selectedSubset]));
							OnStoppedDueToWrongOrMissingInput?.Invoke(artikel);
							return;
						}
					}
				}
				
			}

			// On success the resolution is cleared, so the next submit searches afresh. Quantity
			// entry is re-enabled before the result is built from the current inputs.
			ResolvedArtikel = null;
			ResetEnableMengenEingabe();
			var buchungArtikel = WarenBuchungArtikelFromArtikel(artikel);
			OnFinished?.Invoke(buchungArtikel);
		}

		protected void ContinueWithFoundArtikelList(IReadOnlyList<TArtikel> resultList)
		{
			// With several matches, the subscriber chooses one and calls back
			// ContinueWithFoundArtikel. Callers pass only lists that are not empty, which keeps
			// resultList[0] valid.
			if (resultList.Count > 1)
			{
				TextBroadcastService.Broadcast(TextBroadcastType.Details, LocalizationProvider.Localize("ArtikelEingabe_ArtikelNichtEindeutig_Message"));
				OnStoppedDueToNotDistinctArtikel?.Invoke(resultList, ContinueWithFoundArtikel);
				return;
			}

			var resultArtikel = resultList[0];
			ContinueWithFoundArtikel(resultArtikel);
		}

		protected void HandleArtikelSearchException(Exception e)
		{
			// A NotFoundException goes to the subscriber if there is one. Every other case goes to
			// the global handler.
			if (e is NotFoundException nfe && OnNotFoundException != null)
			{
				OnNotFoundException(nfe);
				return;
			}

			ExceptionHandler.HandleException(e);
		}

		private void ArtikelSearchServiceRequest_OnIsRefreshingChanged(bool show)
		{
			// Shows or hides the progress dialog, whose cancel action cancels the search.
			ProgressService.Update(show, FindArtikelProgressDialogId, null, null, FindArtikelServiceRequest.Cancel);
		}

		private void ArtikelSearchServiceRequest_OnSucceeded()
		{
			var resultList = FindArtikelServiceRequest.ArtikelList;
			// An empty result ends here silently, with no not-found message from this view model.
			if (resultList is null || resultList.Count <= 0)
			{
				return;
			}

			ContinueWithFoundArtikelList(resultList.ToList());
		}

		private void ContinueWithFoundArtikel(Model.Artikel.Artikel artikel)
		{
			ContinueWithFoundArtikel(artikel as TArtikel);
		}

		private void ContinueWithFoundArtikel(TArtikel artikel)
		{
			// The quantity is multiplied by the article's Faktor, for example Faktor 12 with
			// Stueckzahl 2 gives 24. The number is written to the field directly, bypassing
			// SetArtikelNummer, so the resolution and the details are not reset.
			if (HandleArtikelFaktor && !artikel.Faktor.IsMengeEqualTo(1))
			{
				Stueckzahl *= artikel.Faktor;
				_artikelNummer = artikel.Nummer;
				OnPropertyChanged(nameof(ArtikelNummer));
			}

			// A serial from an EAN scan made before the article was known got ArtikelId 0. Only
			// the last entry is given the key here, and an empty collection skips this because
			// null < 1 is false.
			var lastSeriennummer = Seriennummern.LastOrDefault();

			if (lastSeriennummer?.ArtikelKey < 1)
			{
				lastSeriennummer.ArtikelKey = artikel.Key;
			}

			ContinueWithArtikel(artikel);
		}

		private bool IsMhdLizenzMissing()
		{
			// With DoCheckForMhdLizenz false, the license is never required.
			return DoCheckForMhdLizenz && !_userState.HasMhdLizenz();
		}

		private void HandleMissingMhdLizenz()
		{
			TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_KeineMhdLizenz"));
			OnStoppedDueToMissingLizenz?.Invoke();
		}

		private List<ArtikelAufWarenLagerPlatzItem> ArtikelAusListe(Model.Artikel.Artikel artikel)
		{
			// Reloads through the owner's callback when there are no combinations, or when they
			// belong to another article with a positive key. The callback is expected to assign
			// ValidMhdChargeCombinations; the current value is returned either way.
			if (ValidMhdChargeCombinations == null || !ValidMhdChargeCombinations.Any() || (ValidMhdChargeCombinations.First().Key > 0 && ValidMhdChargeCombinations.First().Key != artikel.Key))
			{
				SetValidMhdChargeCombinations?.Invoke(artikel);
			}

			return ValidMhdChargeCombinations;
		}

		private string GetChargeFromArtikel(Model.Artikel.Artikel artikel)
		{
			// Only these two item types carry their own charge. The null for all others forces a
			// stock lookup.
			if (artikel is ArtikelAufWarenLagerPlatzItem bestand)
			{
				return bestand.ChargeNummer;
			}
			else if (artikel is BoxenFuellenItem boxenFuellenItem)
			{
				return boxenFuellenItem.Charge;
			}
			return null;
		}

		private DateTime GetMhdFromArtikel(Model.Artikel.Artikel artikel)
		{
			if (artikel is ArtikelAufWarenLagerPlatzItem bestand)
			{
				return bestand.Mhd.Date;
			}
			else if (artikel is BoxenFuellenItem boxenFuellenItem)
			{
				return boxenFuellenItem.Mhd.Date;
			}
			return DateTime.MinValue;
		}

		private string GetSubsetNumberFromArtikel(Model.Artikel.Artikel artikel)
		{
			if (artikel is ArtikelAufWarenLagerPlatzItem bestand)
			{
				return bestand.SubsetNumber;
			}
			return null;
		}

		private WarenBuchungArtikel<TArtikel, TArtikelInfo> WarenBuchungArtikelFromArtikel(TArtikel artikel)
		{
			// Builds the result from the current inputs. Charge, Mhd, serials and subset are
			// copied only when the article uses them and a value is present. The serials go into a
			// new collection, so later clears of Seriennummern do not reach the result.
			var warenBuchungArtikel = new WarenBuchungArtikel<TArtikel, TArtikelInfo>(artikel);

			warenBuchungArtikel.ArtikelInfo.Stueckzahl = Stueckzahl;

			if (artikel.IsChargeArtikel && !string.IsNullOrEmpty(Charge))
			{
				warenBuchungArtikel.ArtikelInfo.Charge = Charge;
			}

			if (artikel.IsMhdArtikel)
			{
				if (Mhd != null)
				{
					warenBuchungArtikel.ArtikelInfo.Mhd = (DateTime)Mhd;
				}
			}

			if (warenBuchungArtikel.ArtikelInfo is WarenBuchungArtikelInfoWithSeriennummer warenBuchungArtikelInfoWithSeriennummer)
			{
				if (artikel.IsSeriennummerverfolgung && Seriennummern.Count > 0)
				{
					warenBuchungArtikelInfoWithSeriennummer.Seriennummern = new ObservableCollection<EnteredSeriennummer>(Seriennummern);
				}
			}

			if (artikel.IsTeilmengenArtikel && !string.IsNullOrEmpty(SubsetNumber))
			{
				warenBuchungArtikel.ArtikelInfo.SubsetNumber = SubsetNumber;
			}

			if (artikel.IsTeilmengenArtikel && !string.IsNullOrEmpty(SubsetDimensionen))
			{
				// SubsetValues are only attached together with non-empty dimensions from the
				// subset input.
				warenBuchungArtikel.ArtikelInfo.SubsetValues = SubsetValues;
				warenBuchungArtikel.ArtikelInfo.SubsetDimensionen = SubsetDimensionen;
			}

			return warenBuchungArtikel;
		}

		private void ArtikelSearchServiceRequest_OnThrewException(Exception e)
		{
			HandleArtikelSearchException(e);
		}

		private void MengenEingabeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Menge matters here, because Stueckzahl and the submit command's enabled state
			// depend on it.
			if (e.PropertyName == nameof(MengenEingabeViewModel.Menge))
			{
				OnPropertyChanged(nameof(Stueckzahl));
				SubmitArtikelCommand.OnCanExecuteChanged();
			}
		}

		private void UpdateValidMhdChargeCombinationsViewModel()
		{
			// No combinations means no picker entries. The resulting null selection applies
			// nothing.
			if (ValidMhdChargeCombinations == null || ValidMhdChargeCombinations.Count == 0)
			{
				ValidMhdChargeCombinationViewModels = null;
				return;
			}

			var items = new List<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>>();

			// The placeholder is created with a null parameter and added first. Because a new list
			// selects its first entry, the placeholder is the default selection.
			var emptyVm = ViewModelFactory.CreateViewModel<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>>(null, new[] { typeof(IBaseViewModelParams) });
			emptyVm.Title = LocalizationProvider.Localize("ArtikelEingabe_MhdChargeCombination_Empty");
			items.Add(emptyVm);

			foreach (var warenlagerplatzItem in ValidMhdChargeCombinations)
			{
				var itemVm = CreateViewModel<MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem>>(warenlagerplatzItem);
				items.Add(itemVm);
			}

			ValidMhdChargeCombinationViewModels = items;
		}

		private void UpdateCombinationPickerVisibility()
		{
			// A null list gives null > 0, which is false, so the picker is hidden.
			IsMhdChargeCombinationPickerVisible = ValidMhdChargeCombinations?.Count > 0;
		}

		private void UpdateIsArtikelNumberEntryEnabled()
		{
			// The entry is disabled only while edit controls are enabled and an existing article
			// is being edited.
			IsArtikelNumberEntryEnabled = !AreEditControlsEnabled || EditArtikel is null;
		}

		private void UpdateMhdChargeCombinationTitle()
		{
			// A null list keeps the previous title unchanged.
			if (ValidMhdChargeCombinations == null)
			{
				return;
			}

			var components = new List<string>();

			if (ValidMhdChargeCombinations.Any(c => !string.IsNullOrEmpty(c.ChargeNummer)))
			{
				components.Add(ChargeTitle);
			}

			// Year > 1 treats a default date as "no Mhd".
			if (ValidMhdChargeCombinations.Any(c => c.Mhd.Year > 1))
			{
				components.Add(MhdTitle);
			}
			if (ValidMhdChargeCombinations.Any(c => !string.IsNullOrEmpty(c.SubsetNumber)))
			{
				components.Add(LocalizationProvider.Localize("ArtikelEingabe_Subset"));
			}

			// Combinations with charges and Mhds but no subsets give "ChargeTitle/MhdTitle".
			MhdChargeCombinationTitle = string.Join("/", components);
		}

		private void SetValuesFromMhdChargeCombination(ArtikelAufWarenLagerPlatzItem artikel)
		{
			if (artikel != null)
			{
				Charge = artikel.ChargeNummer;
				SubsetNumber = artikel.SubsetNumber;
				SubsetDimensionen = artikel.Dimensionen;
				Mhd = artikel.Mhd.Year > 0 ? artikel.Mhd : null;
				
				// The cap is the smaller of the required quantity and the stock count. With
				// GeforderteMenge 5, a stock of 3 and Stueckzahl 4, the cap is 3 and Stueckzahl
				// becomes 3.
				var stueckzahl = MengenUtils.GetAnzahl(artikel.StueckzahlAktuell, artikel.MengeAktuell);
				var maxMenge = GeforderteMenge.HasValue
					? Math.Min(GeforderteMenge.Value, stueckzahl)
					: stueckzahl;

				MengenEingabeViewModel.MaxMenge = maxMenge;
				Stueckzahl = Math.Min(maxMenge, Stueckzahl);
			}
		}

		private void SetSelectedMhdChargeCombinationInternal(MhdChargeCombinationViewModel<ArtikelAufWarenLagerPlatzItem> value)
		{
			// The property name is passed explicitly because this runs from several callers.
			// Values are applied only when the selection actually changes.
			if (Set(ref _selectedMhdChargeCombination, value, nameof(SelectedMhdChargeCombination)))
			{
				SetValuesFromMhdChargeCombination(value?.DefinedModel);
			}
		}

		private void ResetEnableMengenEingabe()
		{
			MengenEingabeViewModel.IsEnabled = true;
		}

		private bool RequiresSeriennummerInput(Type memberInfo)
		{
			if (memberInfo == null)
			{
				return false;
			}

			if (memberInfo == typeof(WarenBuchungArtikelInfoWithSeriennummer))
			{
				return true;
			}

			return RequiresSeriennummerInput(memberInfo.BaseType);
		}

		private void HandleEan128Input(string input)
		{
			var ean128 = Ean128Parser.Parse(input, false);

			// Without a GTIN the input is not treated as a label, and the plain number stays.
			if (string.IsNullOrWhiteSpace(ean128.GTIN))
			{
				return;
			}

			SetArtikelNummer(ean128.GTIN);

			if (!string.IsNullOrWhiteSpace(ean128.Charge))
			{
				Charge = ean128.Charge;
			}
			
			// DateTime.MinValue means the label carried no Mhd.
			if (ean128.Mhd > DateTime.MinValue)
			{
				Mhd = ean128.Mhd;
			}

			if (ean128.Anzahl > 0)
			{
				Stueckzahl = Convert.ToDecimal(ean128.Anzahl);
			}

			if (!string.IsNullOrWhiteSpace(ean128.Seriennummer))
			{
				// ArtikelId is 0 while nothing is resolved. ContinueWithFoundArtikel later sets
				// the key on the last serial.
				Seriennummern.Add(new EnteredSeriennummer { ArtikelKey = ArtikelId, Nummer = ean128.Seriennummer, OldNummer = ean128.Seriennummer });
			}
		}


		private bool IsHiddenByPopup()
		{
			// No popup means not hidden. With a popup, this view counts as hidden unless the
			// container found here holds that popup as its core view model.
			var popupViewModel = _popupService.CurrentPageViewModel;
			if (popupViewModel is null)
			{
				return false;
			}

			var viewModelContainer = GetControl<IViewModelContainer>(c => c.CoreViewModel != null);
			if (viewModelContainer is null)
			{
				return true;
			}

			return viewModelContainer.CoreViewModel != popupViewModel;
		}

		public void SeriennummerInputFinished()
		{
			// Closes the serial popup and reruns all checks with the stored article.
			_popupService.ClosePopup();
			ContinueWithArtikel(ResolvedArtikel);
		}

		public void SubsetInputFinished(SubsetInputResult subsetInput)
		{
			_popupService.ClosePopup();

			// Applies the popup's quantity and subset data. The non-empty SubsetDimensionen makes
			// the rerun skip the subset step.
			Stueckzahl = subsetInput.Stueckzahl;
			SubsetValues = subsetInput.SubsetValues;
			SubsetDimensionen = subsetInput.SubsetDimensionen;
			ContinueWithArtikel(ResolvedArtikel);
		}

		bool IArtikelEingabeViewModel.IsVisible => IsVisible;
	}
}
