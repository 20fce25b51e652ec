/*
 * Popup that confirms the target storage place for a production replenishment. It shows the target
 * area, place and workplace, together with a quantity input capped at the article's pick-cart
 * count. The single scan field takes either a storage place or an article number. An article
 * number, plain or inside an EAN-128 code with a GTIN, adds to the quantity and never confirms the
 * place. Any other input is treated as the place: the entered quantity is written to the booking
 * article, and Domain.LagerplatzBestaetigt is called. Cancel calls Domain.BestaetigtCancelled
 * directly.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.Domain.EAN128;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public class LagerplatzBestaetigungViewModel : PageViewModel, IPopupViewModel
	{
		private readonly IMengeFormatter _mengeFormatter;

		private string _lagerPlatzOrArtikelNummer;
		private string _mengeText;

		private string _instruction;
		private string _zielLagerBereich;
		private string _zielLagerPlatz;
		private string _zielArbeitsPlatz;

		#region constructor

		public LagerplatzBestaetigungViewModel(IPageViewModelParams parameters, INachschubProduktion nachschubProduktion, IMengeFormatter mengeFormatter) : base(parameters)
		{
			Domain = nachschubProduktion ?? throw new ArgumentNullException(nameof(nachschubProduktion));
			_mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
			// Confirm can run only while CanConfirm sees a non-empty scan field.
			ConfirmationCommand = CreateCommand(Confirm, CanConfirm);
			CancelCommand = CreateCommand(Domain.BestaetigtCancelled);

			Title = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_Title");

			ZielLagerBereichTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_LagerBereich_Title");
			ZielArbeitsPlatzTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_ArbeitsPlatz_Title");
			ZielLagerPlatzTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_LagerPlatz_Title");
			LagerPlatzTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_Scanfeld_Title");
			MengeTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_Menge_Title");
			ConfirmationButtonTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_Confirmation_Button_Title");
			CancelButtonTitle = LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_Cancel_Button_Title");
			MengenEingabeViewModel = CreateSubViewModel<MengenEingabeViewModel>();
			// Only manual entry and list selection are offered as quantity modes.
			MengenEingabeViewModel.SetAvailableMengenModes(MengenEingabeMode.Manual,MengenEingabeMode.List);

			// Focus starts on the scan field, since every confirmation goes through it.
			DesiredFocusIdentifier = nameof(LagerPlatzOrArtikelNummer);
		}

		#endregion

		#region properties

		public INachschubProduktion Domain { get; set; }

		public string ZielLagerBereichTitle { get; }
		public string ZielLagerPlatzTitle { get; }
		public string ZielArbeitsPlatzTitle { get; }
		public string LagerPlatzTitle { get; }
		public string MengeTitle { get; }
		public string ConfirmationButtonTitle { get; }
		public string CancelButtonTitle { get; }
		public RelayCommand ConfirmationCommand { get; }
		public RelayCommand CancelCommand { get; }

		public MengenEingabeViewModel MengenEingabeViewModel { get; set; }

		public string Instruction
		{
			get => _instruction;
			set => Set(ref _instruction, value);
		}

		public string ZielLagerBereich
		{
			get { return _zielLagerBereich; }
			set { Set(ref _zielLagerBereich, value); }
		}
        
		public string ZielLagerPlatz
		{
			get { return _zielLagerPlatz; }
			set { Set(ref _zielLagerPlatz, value); }
		}

		public string ZielArbeitsPlatz
		{
			get { return _zielArbeitsPlatz; }
			set { Set(ref _zielArbeitsPlatz, value); }
		}

		public string MengeText
		{
			get => _mengeText;
			set => Set(ref _mengeText, value);
		}

		public string LagerPlatzOrArtikelNummer
		{
			get => _lagerPlatzOrArtikelNummer;
			set => HandleInput(ref _lagerPlatzOrArtikelNummer, value, ConfirmationCommand);
		}

		#endregion

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			// Without a BuchungArtikel, both the maximum and the preset quantity default to 1.
			var maxMenge = Domain.BuchungArtikel?.Artikel.AnzahlPickwagen ?? 1;
			var menge = Domain.BuchungArtikel?.ArtikelInfo.Stueckzahl ?? 1;
			// MengeText shows the maximum (the pick-cart count), not the currently entered
			// quantity.
			MengeText = _mengeFormatter.FormatMenge(maxMenge);
			// With a maximum of 1 or less, the quantity input is hidden and the plain instruction
			// text is used.
			MengenEingabeViewModel.IsVisible = maxMenge > 1;
			MengenEingabeViewModel.MaxMenge = maxMenge;

			// A preset Stueckzahl other than 1 is kept. Otherwise the maximum goes to
			// HandleMengenSelection; for example, Stueckzahl 1 with AnzahlPickwagen 5 hands over
			// 5.
			if (!menge.IsMengeEqualTo(1))
			{
				MengenEingabeViewModel.Menge = menge;
			}
			else
			{
				MengenEingabeViewModel.HandleMengenSelection(maxMenge);
			}
			
			// The article's own Zielbereich wins. Otherwise the first target area of the selected
			// box that IsSelectedBereich accepts is used. If both are missing, all three target
			// fields become null.
			var defaultBereich = Domain.BuchungArtikel?.Artikel.Zielbereich ?? Domain.SelectedBox?.Zielbereich.FirstOrDefault(b => Domain.IsSelectedBereich(b));
			var bereich = defaultBereich;
			ZielLagerBereich = bereich?.ZielLagerBereichName;
			ZielLagerPlatz = bereich?.ZielLagerPlatzName;
			ZielArbeitsPlatz = bereich?.ZielArbeitsPlatzName;
			Instruction = LocalizationProvider.Localize(maxMenge > 1 ? "NachschubProduktion_LagerplatzBestaetigung_InstructionWithMenge" : "NachschubProduktion_LagerplatzBestaetigung_Instruction");
		}

		protected override void HandleBluetoothInputInMainThread(string input)
		{
			LagerPlatzOrArtikelNummer = input;
			// A scanner read fills the field and confirms at once, provided the read is not empty.
			ConfirmationCommand.ExecuteIfCan();
		}

		private bool CanConfirm()
		{
			return !string.IsNullOrEmpty(LagerPlatzOrArtikelNummer);
		}

		private void Confirm()
		{
			// SubmitInputCommand gets the first chance at the input and may replace the barcode
			// through the callback. When it reports true, nothing else happens here.
			if (SubmitInputCommand(LagerPlatzOrArtikelNummer, newBarcode => LagerPlatzOrArtikelNummer = newBarcode))
			{
				return;
			}

			// For an EAN-128 code with a GTIN, its count is used, and a count of 0 or less is
			// taken as 1. Example: count 3, Faktor 2 and current Menge 4 give 10, which is
			// accepted if MaxMenge is at least 10.
			var eanParsed = Ean128Parser.Parse(LagerPlatzOrArtikelNummer);
			if (!string.IsNullOrWhiteSpace(eanParsed.GTIN))
			{
				var menge = eanParsed.Anzahl > 0 ? Convert.ToDecimal(eanParsed.Anzahl) : 1;
				if (!SetMengeIfArtikelNumberCorrect(eanParsed.GTIN, menge))
				{
					TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_ArtikelNumberNotFound"));
				}
				// A GTIN scan always ends here, whether or not the number matched, so it can never
				// confirm the place.
				return;
			}

			// Plain input is first tried as an article number with a quantity of 1. Only when no
			// article number matches is it taken to be the storage place.
			if (!SetMengeIfArtikelNumberCorrect(LagerPlatzOrArtikelNummer))
			{
				if (Domain.BuchungArtikel != null)
				{
					// The quantity from the input overwrites Stueckzahl before the place is
					// confirmed, so the domain receives the entered amount.
					Domain.BuchungArtikel.ArtikelInfo.Stueckzahl = MengenEingabeViewModel.Menge;
				}
				Domain.LagerplatzBestaetigt(LagerPlatzOrArtikelNummer);
			}
		}

		/// <summary>
		/// Returns true whenever the number matches, even if the quantity is then rejected. It
		/// returns false only when nothing matches or there is no BuchungArtikel. The number
		/// comparison ignores case, and the first match wins.
		/// </summary>
		private bool SetMengeIfArtikelNumberCorrect(string number, decimal menge = 1.0m)
		{
			var artikel = Domain.BuchungArtikel?.Artikel.ArtikelSpeicherList.FirstOrDefault(s => string.Equals(s.Nummer, number, StringComparison.OrdinalIgnoreCase));

			if (artikel == null) 
			{ 
				return false;
			}

			var buchMenge = MengenEingabeViewModel.Menge;

			// Each scan adds menge times the article's factor to the quantity already entered.
			var neueMenge =  buchMenge + menge * artikel.Faktor;

			// Only strictly greater is rejected, so reaching exactly MaxMenge is allowed; on
			// rejection the quantity and the scan text stay as they are.
			if (neueMenge > MengenEingabeViewModel.MaxMenge)
			{
				TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_MengeGtDemand"));
			}
			else
			{
				MengenEingabeViewModel.Menge = neueMenge;
				TextBroadcastService.Broadcast(TextBroadcastType.INFO, null, LocalizationProvider.Localize("NachschubProduktion_LagerplatzBestaetigung_Menge", _mengeFormatter.FormatMenge(MengenEingabeViewModel.Menge)));
				// Clearing the field after an accepted add leaves the scan field empty for the
				// next scan.
				LagerPlatzOrArtikelNummer = string.Empty;
			}

			return true;
		}
	}
}
