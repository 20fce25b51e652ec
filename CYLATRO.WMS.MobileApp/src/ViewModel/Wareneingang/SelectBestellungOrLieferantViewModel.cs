/*
 * Drives the goods-receipt page where the user picks either an open order or a supplier as the
 * source of the receipt, switching between the two with Mode. Scanned or typed article numbers go
 * through SubmitArtikel into the domain object's ArtikelNummern list, and the two sub-list view
 * models are built from that object's request objects. Changes to that list clear the input field
 * and rebuild the last and other number texts. Event handlers are attached in OnAppearing and
 * detached in the matching OnDisappearing. Continue writes the chosen order or supplier, plus the
 * delivery note, into the shared Wareneingang object.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BestellungOrLieferantDomainMode = CYLATRO.WMS.MobileApp.Domain.Wareneingang.BestellungOrLieferantDomainMode;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public partial class SelectBestellungOrLieferantViewModel : PageViewModel
	{
		private string _artikelNummer;
		private string _lastArtikelNummer;
		private string _otherArtikelNummern;
		private BestellungOrLieferantDomainMode _mode;
		private string _lieferschein;

		public ServiceRequestItemViewModelListViewModel<Lieferant, LieferantViewModel> LieferantenViewModel { get; set; }

		public ISelectBestellungOrLieferant SelectBestellungOrLieferant { get; }

		public IWareneingang Wareneingang { get; }

		public string ModeBestellungTitle { get; }

		public string ModeLieferantTitle { get; }

		public ObservableCollection<string> Modes { get; }

		public string ArtikelNummerTitle { get; }
		public string LieferscheinTitle { get; }

		public string ArtikelNummernTitle { get; }

		public string SubmitArtikelButtonText { get; }

		public string ContinueButtonText { get; }

		public RelayCommand ContinueCommand { get; }

		public RelayCommand ClearArtikelNummernCommand { get; }

		public RelayCommand SubmitArtikelCommand { get; }

		public RelayCommand SetBestellungModeCommand { get; }

		public RelayCommand SetLieferantModeCommand { get; }

		/// <summary>
		/// The setter updates the field, refreshes every mode-dependent flag and command, then
		/// copies the new mode into the domain object so both stay in step.
		/// </summary>
		public BestellungOrLieferantDomainMode Mode
		{
			get => _mode;
			private set
			{
				Set(ref _mode, value);
				RaisePropertiesChanged();
				SelectBestellungOrLieferant.Mode = value;
			}
		}

		/// <summary>
		/// Binds a two-entry picker by casting its index straight to the enum, so the order of
		/// Modes (order title first, supplier title second) must match the enum's numeric values.
		/// </summary>
		public int ModeIndex
		{
			get => (int) Mode;
			set => Mode = (BestellungOrLieferantDomainMode) value;
		}

		public bool IsModeBestellung => _mode == BestellungOrLieferantDomainMode.Bestellung;

		public bool IsModeLieferant => _mode == BestellungOrLieferantDomainMode.Lieferant;

		public string ArtikelNummer
		{
			get => _artikelNummer;
			// Passes SubmitArtikelCommand so HandleInput can tie the field to that command;
			// Lieferschein passes null because no command is tied to it.
			set => HandleInput(ref _artikelNummer, value, SubmitArtikelCommand, nameof(ArtikelNummer));
		}

		public string Lieferschein
		{
			get => _lieferschein;
			set => HandleInput(ref _lieferschein, value, null, nameof(Lieferschein));
		}

		public string LastArtikelNummer
		{
			get => _lastArtikelNummer;
			set
			{
				// Setting this also refreshes the clear command, since clearing is only allowed
				// while a last article number exists.
				Set(ref _lastArtikelNummer, value);
				ClearArtikelNummernCommand.OnCanExecuteChanged();
				OnPropertyChanged(nameof(ClearArtikelNummernEnabled));
			}
		}

		public string OtherArtikelNummern
		{
			get => _otherArtikelNummern;
			set
			{
				Set(ref _otherArtikelNummern, value);
				OnPropertyChanged(nameof(IsArtikelNummernExpandable));
			}
		}

		public bool ClearArtikelNummernEnabled => !string.IsNullOrWhiteSpace(LastArtikelNummer);

		public bool IsArtikelNummernExpandable => !string.IsNullOrWhiteSpace(OtherArtikelNummern);

		/// <summary>
		/// Both dependencies are required and throw ArgumentNullException when null; the sub-list
		/// view models are created from the domain object's request objects, so they share its
		/// selection and results.
		/// </summary>
		public SelectBestellungOrLieferantViewModel(IPageViewModelParams parameters, ISelectBestellungOrLieferant selectBestellungOrLieferant, IWareneingang wareneingang) : base(parameters)
		{
			SelectBestellungOrLieferant = selectBestellungOrLieferant ?? throw new ArgumentNullException(nameof(selectBestellungOrLieferant));
			Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
			OffeneBestellungenViewModel =
				CreateSubViewModel<ServiceRequestItemViewModelListViewModel<LieferantenBestellung, LieferantenBestellungViewModel>>(SelectBestellungOrLieferant.OffeneBestellungen);
			LieferantenViewModel =
				CreateSubViewModel<ServiceRequestItemViewModelListViewModel<Lieferant, LieferantViewModel>>(SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen);
			DoPlayReadySoundOnAppearing = true;
			DesiredFocusIdentifier = nameof(ArtikelNummer);
			// Assigns the field rather than Mode because the setter calls RaisePropertiesChanged,
			// which uses command properties that are still null at this point and would throw.
			_mode = BestellungOrLieferantDomainMode.Bestellung;
			Title = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Title");
			ModeBestellungTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Mode_Bestellung");
			ModeLieferantTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Mode_Lieferant");
			ArtikelNummerTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Artikelnummer");
			ArtikelNummernTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Artikelnummern");
			LieferscheinTitle = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Lieferschein");
			SubmitArtikelButtonText = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Submit_Artikelnummer_Button_Title");
			ContinueButtonText = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_Continue_Button_Title");
			// The order here is what ModeIndex relies on: index 0 is the order mode and index 1
			// the supplier mode.
			Modes = new ObservableCollection<string>(new[] {ModeBestellungTitle, ModeLieferantTitle});
			ContinueCommand = CreateCommand(Continue, IsContinueButtonEnabled, nameof(ContinueCommand));
			ClearArtikelNummernCommand = CreateCommand(Clear, () => ClearArtikelNummernEnabled, nameof(ClearArtikelNummernCommand));
			SubmitArtikelCommand = CreateCommand(SubmitArtikel, IsSubmitArtikelButtonEnabled, nameof(SubmitArtikelCommand));
			// Each mode command is enabled only while the other mode is active, so the button for
			// the current mode stays disabled.
			SetBestellungModeCommand = CreateCommand(() =>
				{
					Mode = BestellungOrLieferantDomainMode.Bestellung;
				},
				() => IsModeLieferant, nameof(SetBestellungModeCommand));

			SetLieferantModeCommand = CreateCommand(() =>
				{
					Mode = BestellungOrLieferantDomainMode.Lieferant;
				},
				() => IsModeBestellung, nameof(SetLieferantModeCommand));
		}

		/// <summary>
		/// Resets the domain object first, then empties both input fields and refreshes all
		/// mode-dependent state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			SelectBestellungOrLieferant.Reset();
			ArtikelNummer = string.Empty;
			Lieferschein = string.Empty;
			RaisePropertiesChanged();
		}

		/// <summary>
		/// Continue needs a selection in the list that belongs to the current mode; a selected
		/// supplier does not count while in order mode, and the reverse.
		/// </summary>
		public bool IsContinueButtonEnabled()
		{
			if (IsModeBestellung && OffeneBestellungenViewModel.SelectedItem != null) return true;
			if (IsModeLieferant && LieferantenViewModel.SelectedItem != null) return true;
			return false;
		}

		public bool IsSubmitArtikelButtonEnabled()
		{
			if (string.IsNullOrWhiteSpace(ArtikelNummer)) return false;
			return true;
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);
			// Every subscription here is removed again in OnDisappearing, so handlers do not pile
			// up when the page appears several times.
			SelectBestellungOrLieferant.OffeneBestellungen.OnThrewException += OffeneBestellungen_OnThrewException;
			SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.OnThrewException += LieferantenMitOffenenBestellungen_OnThrewException;
			SelectBestellungOrLieferant.OnFindThrewException += ExceptionHandler.HandleException;
			SelectBestellungOrLieferant.OnDuplicateArtikelNummerAdded += SelectBestellungOrLieferantOnDuplicateArtikelNummerAdded;
			OffeneBestellungenViewModel.OnSelectedItemChanged += OffeneBestellungen_OnSelectedItemChanged;
			// The same handler name is used for both lists; overload resolution picks the
			// LieferantViewModel version for this event.
			LieferantenViewModel.OnSelectedItemChanged += OffeneBestellungen_OnSelectedItemChanged;
			if (SelectBestellungOrLieferant.ArtikelNummern != null)
			{
				SelectBestellungOrLieferant.ArtikelNummern.CollectionChanged += DomainModel_ArtikelNummern_CollectionChanged;
				// Fills the last and other number texts right away so the page shows numbers
				// collected before it appeared.
				UpdateArtikelNummer();
			}
			// Only a fresh push restores the delivery note from the goods receipt; returning from
			// a later page keeps the field as it was.
			if (isPushed)
				Lieferschein = Wareneingang.Lieferschein;
			// When the page is pushed fresh and the user option is set, the mode the page already
			// holds is written back into the domain object.
			if (isPushed && UserStateViewModel.UserState.Options.IstWareingangBestellungAnzeigen)
				SelectBestellungOrLieferant.Mode = _mode;
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);
			SelectBestellungOrLieferant.OffeneBestellungen.OnThrewException -= OffeneBestellungen_OnThrewException;
			SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.OnThrewException -= LieferantenMitOffenenBestellungen_OnThrewException;
			SelectBestellungOrLieferant.OnFindThrewException -= ExceptionHandler.HandleException;
			SelectBestellungOrLieferant.OnDuplicateArtikelNummerAdded -= SelectBestellungOrLieferantOnDuplicateArtikelNummerAdded;
			OffeneBestellungenViewModel.OnSelectedItemChanged -= OffeneBestellungen_OnSelectedItemChanged;
			LieferantenViewModel.OnSelectedItemChanged -= OffeneBestellungen_OnSelectedItemChanged;
			if (SelectBestellungOrLieferant.ArtikelNummern != null)
			{
				SelectBestellungOrLieferant.ArtikelNummern.CollectionChanged -= DomainModel_ArtikelNummern_CollectionChanged;
			}
		}

		/// <summary>
		/// The page disposes the domain object it was given, so that object must not be used after
		/// this view model is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SelectBestellungOrLieferant.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void HandleBluetoothInputInMainThread(string input)
		{
			// Input goes to the delivery note field only while that field has, or last had, focus;
			// otherwise it is treated as an article number.
			if (GetCurrentOrLastFocusIdentifier() == nameof(Lieferschein))
			{
				// When SubmitInputCommand returns true, nothing more happens; otherwise Continue
				// runs if the command allows it.
				if (SubmitInputCommand(input, s => Lieferschein = s))
					return;
				ContinueCommand.ExecuteIfCan(null, true);
			}
			else
			{
				// The scan replaces the field and is submitted at once, so one scan adds one
				// article number.
				ArtikelNummer = input;
				SubmitArtikelCommand.ExecuteIfCan(null, true);
			}
		}

		private void HandleEan128Input(string input)
		{
			// If the parsed code holds no GTIN, ArtikelNummer keeps the raw input; otherwise the
			// GTIN replaces it, and SubmitArtikel then adds that GTIN.
			var value = CYLATRO.WMS.Domain.EAN128.Ean128Parser.Parse(input, false);
			if (string.IsNullOrWhiteSpace(value.GTIN)) return;
			ArtikelNummer = value.GTIN;
		}

		private void SelectBestellungOrLieferantOnDuplicateArtikelNummerAdded()
		{
			string text = LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_SchonGescannt");
			TextBroadcastService.Broadcast(TextBroadcastType.Warning, text);
		}

		private void OffeneBestellungen_OnThrewException(Exception obj)
		{
			HandleOffeneBestellungenException(obj);
		}

		private void LieferantenMitOffenenBestellungen_OnThrewException(Exception obj)
		{
			HandleOffeneBestellungenException(obj);
		}

		private void HandleOffeneBestellungenException(Exception e)
		{
			// The type is compared exactly, so a subclass of NotFoundException goes to the general
			// exception handler rather than getting a warning.
			if (e.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
			{
				var trackingKey = string.Empty;
				// An order-number search gets a plain not-found text; otherwise the text depends
				// on whether earlier article numbers are collected, since a new one may fail to
				// fit them.
				if (SelectBestellungOrLieferant.IsBestellNrSuche)
					trackingKey = "RestClient_Error_NotFound";
				else
					trackingKey = SelectBestellungOrLieferant.ArtikelNummern.Any()
						? "Wareneingang_SelectBestellungOrLieferant_ArtikelPassNichtZuDenAnderenOderKommtInKeinerOffenenBestellungVor"
						: "Wareneingang_SelectBestellungOrLieferant_ArtikelKommtInKeinerOffenenBestellungVor";

				string text = LocalizationProvider.Localize(trackingKey);
				TextBroadcastService.Broadcast(TextBroadcastType.Warning, text);
			}
			else
			{
				ExceptionHandler.HandleException(e);
			}
		}

		private void DomainModel_ArtikelNummern_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Any change to the collected numbers, including Clear, empties the input field before
			// the summary texts are rebuilt.
			ArtikelNummer = string.Empty;
			UpdateArtikelNummer();
		}

		private void UpdateArtikelNummer()
		{
			// For the list A, B, C this gives LastArtikelNummer C and OtherArtikelNummern "A\nB";
			// for an empty list Last is null and Take(-1) yields an empty string.
			LastArtikelNummer = SelectBestellungOrLieferant.ArtikelNummern.LastOrDefault();
			OtherArtikelNummern = string.Join("\n", SelectBestellungOrLieferant.ArtikelNummern.Take(SelectBestellungOrLieferant.ArtikelNummern.Count - 1));
		}

		private void Continue()
		{
			// Checks again because the command can be run without its CanExecute being consulted;
			// refreshing it then corrects the button state.
			if (!IsContinueButtonEnabled())
			{
				ContinueCommand.OnCanExecuteChanged();
				return;
			}
			// Whitespace is trimmed before storing; a null delivery note stays null.
			Wareneingang.Lieferschein = Lieferschein?.Trim();
			if (IsModeBestellung)
			{
				var bestellung = SelectBestellungOrLieferant.OffeneBestellungen.SelectedItem;
				// For an order from an external warehouse the order is stored only in the accept
				// callback of the alert; cancelling leaves the receipt's order unchanged.
				if (bestellung.IsExternalWarehouse)
				{
					AlertService.DisplayAlert(LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Title"),
						LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Message"),
						LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Accept"),
						() => { Wareneingang.Bestellung = bestellung; }, LocalizationProvider.Localize("Wareneingang_SelectBestellungOrLieferant_FremdesWarenlager_Cancel"));
				}
				else
				{
					Wareneingang.Bestellung = bestellung;
				}
			}
			else
			{
				Wareneingang.Lieferant = SelectBestellungOrLieferant.LieferantenMitOffenenBestellungen.SelectedItem;
			}
		}

		/// <summary>
		/// Clearing the numbers raises CollectionChanged, which empties the input and summary
		/// texts; both result lists are then reset, which drops their selection.
		/// </summary>
		private void Clear()
		{
			SelectBestellungOrLieferant.ArtikelNummern.Clear();
			OffeneBestellungenViewModel.Reset();
			LieferantenViewModel.Reset();
		}

		/// <summary>
		/// Order matters: SubmitInputCommand may consume the input first, then EAN-128 parsing may
		/// replace the field with a GTIN, and only the value left afterwards is added.
		/// </summary>
		private void SubmitArtikel()
		{
			if (SubmitInputCommand(ArtikelNummer, s => ArtikelNummer = s)) return;
			HandleEan128Input(ArtikelNummer);
			SelectBestellungOrLieferant.AddArtikelNummer(ArtikelNummer);
		}

		private void OffeneBestellungen_OnSelectedItemChanged(LieferantenBestellungViewModel lieferantenBestellung)
		{
			// Clears every item's highlight before marking the new one, so at most one order is
			// shown as selected; a null selection leaves none marked.
			foreach (var offeneBestellungViewModel in OffeneBestellungenViewModel.Items)
				offeneBestellungViewModel.IsSelected = false;
			if (lieferantenBestellung != null) lieferantenBestellung.IsSelected = true;
			ContinueCommand.OnCanExecuteChanged();
		}

		private void OffeneBestellungen_OnSelectedItemChanged(LieferantViewModel lieferant)
		{
			foreach (var offeneBestellungViewModel in LieferantenViewModel.Items)
				offeneBestellungViewModel.IsSelected = false;
			if (lieferant != null) lieferant.IsSelected = true;
			ContinueCommand.OnCanExecuteChanged();
		}

		/// <summary>
		/// Called after every mode change and on Reset, so the visibility flags and all three
		/// command states follow the current mode.
		/// </summary>
		private void RaisePropertiesChanged()
		{
			OnPropertyChanged(nameof(IsModeBestellung));
			OnPropertyChanged(nameof(IsModeLieferant));
			SetBestellungModeCommand.OnCanExecuteChanged();
			SetLieferantModeCommand.OnCanExecuteChanged();
			ContinueCommand.OnCanExecuteChanged();
		}
	}
}
