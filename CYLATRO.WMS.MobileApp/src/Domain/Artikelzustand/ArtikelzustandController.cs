/*
 * Drives the Artikelzustand workflow: the user picks a LagerPlatz, then an Artikel, then a
 * Zustand, and a change request is sent. Each page writes its choice into the shared domain
 * object, whose setter raises an event, and the handlers here answer by opening the next page.
 * While the request refreshes, a progress dialog is shown. Success returns to the Artikel page,
 * and a 403 with index MhdChargeExist or OtherMhdChargeExist offers an Umlagerung instead.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
	public class ArtikelzustandController : BuchungProcessController
	{
		private const string ProgressDialogId = "ArtikelzustandController";

		/// <summary>
		/// These cached page view models are rebuilt by their getters when missing or disposed, and
		/// CreateDomainModel clears them so a new domain gets fresh ones bound to it.
		/// </summary>
		private SelectArtikelViewModel _selectArtikelViewModel;
		private SelectZustandViewModel _selectZustandViewModel;

		public ArtikelzustandController(IProcessControllerParams parameters) : base(parameters)
		{
		}

		public ArtikelzustandDomain CurrentArtikelzustandDomain { get; private set; }
		protected Guid SelectArtikelPageId { get; set; }

		protected SelectArtikelViewModel SelectArtikelViewModel
		{
			get
			{
				// The cached instance is reused only while it isn't disposed, and a disposed one
				// is replaced with a new one built on the current domain.
				if (_selectArtikelViewModel == null || _selectArtikelViewModel.IsDisposed)
				{
					_selectArtikelViewModel = ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentArtikelzustandDomain);
				}

				return _selectArtikelViewModel;
			}
		}

		private SelectZustandViewModel SelectZustandViewModel
		{
			get
			{
				if (_selectZustandViewModel == null || _selectZustandViewModel.IsDisposed)
				{
					_selectZustandViewModel = ViewModelFactory.CreateViewModel<SelectZustandViewModel>(CurrentArtikelzustandDomain);
				}

				return _selectZustandViewModel;
			}
		}

		public override void Start()
		{
			base.Start();
			NavigateToSelectLagerPlatz();
		}

		protected override void CreateDomainModel()
		{
			// The cached view models are dropped here because they were built on the previous
			// domain.
			_selectArtikelViewModel = null;
			_selectZustandViewModel = null;
			CurrentArtikelzustandDomain = DomainModelFactory.CreateDomainModel<ArtikelzustandDomain>();
		}

		protected override void DestroyDomainModel()
		{
			CurrentArtikelzustandDomain?.Dispose();
			CurrentArtikelzustandDomain = null;
		}

		protected override void RegisterEvents()
		{
			// Every handler attached here is detached in UnRegisterEvents, and the two lists must
			// stay in step or the domain and its request keep references to this controller.
			CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnSucceeded += ChangeArtikelZustandServiceRequest_OnSucceeded;
			CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnThrewException += ChangeArtikelZustandServiceRequest_OnThrewException;
			CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnIsRefreshingChanged += ChangeArtikelZustandServiceRequestOnOnIsRefreshingChanged;
			CurrentArtikelzustandDomain.OnLagerPlatzSelected += OnLagerPlatzSelected;
			CurrentArtikelzustandDomain.OnArtikelSelected += OnArtikelSelected;
			CurrentArtikelzustandDomain.OnZustandSelected += OnZustandSelected;
		}

		protected override void UnRegisterEvents()
		{
			CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnSucceeded -= ChangeArtikelZustandServiceRequest_OnSucceeded;
			CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnThrewException -= ChangeArtikelZustandServiceRequest_OnThrewException;
			CurrentArtikelzustandDomain.ChangeArtikelZustandServiceRequest.OnIsRefreshingChanged -= ChangeArtikelZustandServiceRequestOnOnIsRefreshingChanged;
			CurrentArtikelzustandDomain.OnLagerPlatzSelected -= OnLagerPlatzSelected;
			CurrentArtikelzustandDomain.OnArtikelSelected -= OnArtikelSelected;
			CurrentArtikelzustandDomain.OnZustandSelected -= OnZustandSelected;
		}

		protected virtual void NavigateToSelectArtikel()
		{
			// The cached view model is reset before every visit, and the returned page ID is kept
			// for the return after a successful booking.
			SelectArtikelViewModel.Reset();
			SelectArtikelPageId = NavigateTo("Artikelzustand.SelectArtikel", SelectArtikelViewModel);
		}

		protected virtual void NavigateToSelectLagerPlatz()
		{
			var selectLagerPlatzViewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentArtikelzustandDomain);
			NavigateTo("Artikelzustand.SelectLagerPlatz", selectLagerPlatzViewModel, true);
		}

		private void OnZustandSelected()
		{
			// An Artikel with a positive RetourePosition first asks whether that position should
			// be changed too, and either answer sends the request, with only EditRetourePos
			// differing. The return holds the request back until the user chooses.
			if (CurrentArtikelzustandDomain.CurrentArtikel.RetourePosition > 0)
			{
				SelectZustandViewModel.AlertService.DisplayAlert(
					LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Title"),
					LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Message"),
					LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Accept"),
					() => { EditRetourePosAction(true); },
					LocalizationProvider.Localize("Artikelzustand_EditRetoureposition_Cancel"),
					() => { EditRetourePosAction(false); }
				);
				return;
			}

			CurrentArtikelzustandDomain.PerformChangeArtikelzustand();
		}

		private void EditRetourePosAction(bool editRetourePos)
		{
			CurrentArtikelzustandDomain.EditRetourePos = editRetourePos;
			CurrentArtikelzustandDomain.PerformChangeArtikelzustand();
		}

		private void OnLagerPlatzSelected()
		{
			NavigateToSelectArtikel();
		}

		private void OnArtikelSelected()
		{
			NavigateToSelectZustand();
		}

		private void ChangeArtikelZustandServiceRequestOnOnIsRefreshingChanged(bool isRefreshing)
		{
			if (isRefreshing)
			{
				ProgressService.Show(ProgressDialogId);
			}
			else
			{
				ProgressService.Dismiss(ProgressDialogId);
			}
		}

		private void ChangeArtikelZustandServiceRequest_OnSucceeded()
		{
			// Without a result nothing happens: no message, no reset and no navigation.
			var result = CurrentArtikelzustandDomain?.ChangeArtikelZustandServiceRequest?.Result;
			if (result == null)
			{
				return;
			}

			// The quantity is read before ResetAfterBuchung, which resets the request it comes
			// from, and any missing link yields zero. The domain keeps its LagerPlatz, so going
			// back to the Artikel page lets the next Artikel be booked at the same place.
			BroadcastBuchungSuccess(result, CurrentArtikelzustandDomain?.ChangeArtikelZustandServiceRequest?.WarenBuchung?.ArtikelInfo?.Stueckzahl ?? decimal.Zero, "Artikelzustand_Success", "Artikelzustand_Success_Speech");
			CurrentArtikelzustandDomain.ResetAfterBuchung();
			SelectArtikelViewModel.Reset();
			NavigationService.GoBackTo(SelectArtikelPageId);
		}

		private void ChangeArtikelZustandServiceRequest_OnThrewException(Exception exception)
		{
			// Only these two 403 indices get special handling, and any other exception, including
			// other 403s, goes to the general handler.
			if (exception is ForbiddenContentException exception403)
			{
				if (exception403.Index == "OtherMhdChargeExist" || exception403.Index == "MhdChargeExist")
				{
					// The LagerPlatz and the item are captured now, so an Umlagerung opened by the
					// accept button uses the state of the failed booking even if the domain
					// changes meanwhile.
					WarenLagerPlatz lagerPlatz = CurrentArtikelzustandDomain.LagerPlatz;
					var warenBuchung = GetWarenBuchungArtikelFromBuchungResult(exception403.Content as Model.WarenBuchung.WarenBuchungSuccessfull);
					AlertService.DisplayAlert(
						exception403.Message,
						LocalizationProvider.Localize("Artikelzustand_HomogeneousAlert_Message"),
						LocalizationProvider.Localize("Artikelzustand_HomogeneousAlert_Accept"),
						() => ApplicationController.NavigateToUmlagerung(warenBuchung, lagerPlatz),
						LocalizationProvider.Localize("Artikelzustand_HomogeneousAlert_Cancel"));
					return;
				}
			}

			ExceptionHandler.HandleException(exception);
		}

		private void NavigateToSelectZustand()
		{
			SelectZustandViewModel.Reset();
			NavigateTo("Artikelzustand.SelectZustand", SelectZustandViewModel);
		}

		private Model.WarenBuchung.WarenBuchungArtikelAufWarenLagerPlatzItem GetWarenBuchungArtikelFromBuchungResult(Model.WarenBuchung.WarenBuchungSuccessfull result)
		{
			// Builds the item for the Umlagerung: Artikel data comes from the current booking,
			// with key, number and current quantities overridden from the server's result.
			// Pickliste quantities are set to zero and the booked Stueckzahl is carried over.
			var warenBuchung = CurrentArtikelzustandDomain.CurrentWarenBuchung;

			var artikel = new ArtikelAufPlatzMitMhdChargen();
			artikel.AssignValuesFrom(warenBuchung.Artikel);
			artikel.Key = result.ArtikelKey;
			artikel.Nummer = result.ArtikelNummer;
			artikel.MengeAktuell = result.MengeAktuell;
			artikel.StueckzahlAktuell = result.StueckzahlAktuell;
			artikel.MengeAufPickliste = decimal.Zero;
			artikel.StueckzahlAufPickliste = decimal.Zero;

			return new Model.WarenBuchung.WarenBuchungArtikelAufWarenLagerPlatzItem(artikel)
			{
				ArtikelInfo = {Stueckzahl = warenBuchung.ArtikelInfo.Stueckzahl}
			};
		}
	}
}
