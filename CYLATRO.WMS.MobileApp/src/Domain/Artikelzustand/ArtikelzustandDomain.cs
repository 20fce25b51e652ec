/*
 * Holds the choices of the Artikelzustand workflow and turns them into a change request. Each
 * selection setter stores its value and, for a non-null value, raises its event so the controller
 * can move on. PerformChangeArtikelzustand then copies the collected state into the service
 * request and starts it.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
	public class ArtikelzustandDomain : DomainModel, IArtikelzustandDomain
	{
		private WarenLagerPlatz _lagerPlatz;
		private Zustand _artikelZustand;
		private ArtikelWithZustandAufWarenLagerPlatzItem _currentArtikel;

		public ArtikelzustandDomain(IChangeArtikelZustandServiceRequest changeArtikelZustandServiceRequest)
		{
			ChangeArtikelZustandServiceRequest = changeArtikelZustandServiceRequest ?? throw new ArgumentNullException(nameof(changeArtikelZustandServiceRequest));
		}

		public event Action OnLagerPlatzSelected;

		public event Action OnArtikelSelected;

		public event Action OnZustandSelected;

		public WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> CurrentWarenBuchung { get; set; }
		public string Comment { get; set; }
		public IChangeArtikelZustandServiceRequest ChangeArtikelZustandServiceRequest { get; }
		public bool EditRetourePos { get; set; }

		public WarenLagerPlatz LagerPlatz
		{
			get => _lagerPlatz;
			set
			{
				// The event fires on every non-null assignment, even of the same value, because
				// the result of Set isn't checked. Assigning null fires nothing, which lets
				// ResetAfterBuchung clear a selection without navigating.
				Set(ref _lagerPlatz, value);
				if (value != null)
				{
					OnLagerPlatzSelected?.Invoke();
				}
			}
		}

		public ArtikelWithZustandAufWarenLagerPlatzItem CurrentArtikel
		{
			get => _currentArtikel;
			set
			{
				Set(ref _currentArtikel, value);
				if (value != null)
				{
					OnArtikelSelected?.Invoke();
				}
			}
		}

		public Zustand ArtikelZustand
		{
			get => _artikelZustand;
			set
			{
				Set(ref _artikelZustand, value);
				if (value != null)
				{
					OnZustandSelected?.Invoke();
				}
			}
		}

		public void ResetAfterBuchung()
		{
			// LagerPlatz and ArtikelZustand are kept so the next booking starts with them, while
			// the booking, Artikel and comment are cleared and the request is reset.
			CurrentWarenBuchung = null;
			CurrentArtikel = null;
			Comment = string.Empty;
			ChangeArtikelZustandServiceRequest.Reset();
		}

		public void PerformChangeArtikelzustand()
		{
			// LagerPlatz, ArtikelZustand, CurrentWarenBuchung and CurrentArtikel must all be set,
			// or a NullReferenceException is thrown before Refresh is reached.
			ChangeArtikelZustandServiceRequest.WarenBuchung = CreateWarenBuchung();
			ChangeArtikelZustandServiceRequest.WarenLagerPlatz = LagerPlatz.Key;
			ChangeArtikelZustandServiceRequest.ArtikelZustand = ArtikelZustand.Key;
			ChangeArtikelZustandServiceRequest.Refresh();
		}

		private WarenBuchungArtikelZustand CreateWarenBuchung()
		{
			return new WarenBuchungArtikelZustand
			{
				ArtikelInfo = CurrentWarenBuchung.ArtikelInfo,
				Kommentar = Comment,
				RetourePos = CurrentArtikel.RetourePosition,
				ChangeRetourePos = EditRetourePos
			};
		}
	}
}
