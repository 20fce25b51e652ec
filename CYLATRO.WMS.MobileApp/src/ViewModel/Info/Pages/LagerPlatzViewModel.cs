/*
 * Loads and exposes the details of one storage place for display. A by-id request fills Name,
 * Kommentar, Status, Typ, LastInventur and GewichtMax, while a list view model fetches the
 * articles stored on the place. Both requests are keyed by the place's Key and started in
 * OnAppearing after their handlers are attached; OnDisappearing cancels them and detaches the
 * handlers. Enum values and the last inventory date are turned into display text by the formatters
 * passed in.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
	public class LagerPlatzViewModel : BaseViewModel
	{
		private readonly WarenLagerPlatz _currentLagerPlatz;
		private readonly IWarenLagerPlatzStatusFormatter _warenLagerPlatzStatusFormatter;
		private readonly IWarenLagerPlatzTypFormatter _warenLagerPlatzTypFormatter;

		private decimal _gewichtMax;
		private string _kommentar;
		private string _lastInventur;
		private string _name;
		private string _status;
		private string _typ;

		public LagerPlatzViewModel(IBaseViewModelParams parameters, WarenLagerPlatz warenLagerPlatz,
			IGetLagerPlatzById getLagerPlatzById, IWarenLagerPlatzStatusFormatter warenLagerPlatzStatusFormatter,
			IWarenLagerPlatzTypFormatter warenLagerPlatzTypFormatter, IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest) : base(parameters)
		{
			GetLagerPlatzById = getLagerPlatzById ?? throw new ArgumentNullException(nameof(getLagerPlatzById));
			_warenLagerPlatzStatusFormatter = warenLagerPlatzStatusFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzStatusFormatter));
			_warenLagerPlatzTypFormatter = warenLagerPlatzTypFormatter ?? throw new ArgumentNullException(nameof(warenLagerPlatzTypFormatter));
			_currentLagerPlatz = warenLagerPlatz ?? throw new ArgumentNullException(nameof(warenLagerPlatz));
			// The article request is checked here but never stored in a field; it reaches this
			// class only through the list view model created below.
			if (getAllArtikelAufWarenLagerPlatzServiceRequest == null) {
				throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzServiceRequest));
			}

			KommentarTitel = LocalizationProvider.Localize("Info_LagerPlatz_Kommentar_Title");
			StatusTitel = LocalizationProvider.Localize("Info_LagerPlatz_Status_Title");
			TypTitel = LocalizationProvider.Localize("Info_LagerPlatz_Typ_Title");
			LastInventurTitel = LocalizationProvider.Localize("Info_LagerPlatz_LastInventur_Title");
			GewichtMaxTitel = LocalizationProvider.Localize("Info_LagerPlatz_GewichtMax_Title");

			// The list view model is built around the article request, and
			// FindArtikelAufLagerplatz later reaches it again through
			// ArtikelListViewModel.ServiceRequest.
			ArtikelListViewModel = CreateViewModel<ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen>>(getAllArtikelAufWarenLagerPlatzServiceRequest);
			ArtikelListViewModel.Title = LocalizationProvider.Localize("Info_LagerPlatz_List_Title");
		}

		public ArtikelPreviewMitMhdChargenListViewModel<ArtikelAufPlatzMitMhdChargen> ArtikelListViewModel { get; set; }

		public string KommentarTitel { get; }

		public string StatusTitel { get; }

		public string TypTitel { get; }

		public string GewichtMaxTitel { get; }

		public string LastInventurTitel { get; }

		public IGetLagerPlatzById GetLagerPlatzById { get; }

		/// <summary>
		/// The display properties have private setters and change only in SetInfo; Set raises
		/// PropertyChanged, which the page uses to track Name.
		/// </summary>
		public string Name
		{
			get => _name;
			private set => Set(ref _name, value);
		}

		public string Kommentar
		{
			get => _kommentar;
			private set => Set(ref _kommentar, value);
		}

		public string Status
		{
			get => _status;
			private set => Set(ref _status, value);
		}

		public string Typ
		{
			get => _typ;
			private set => Set(ref _typ, value);
		}

		public string LastInventur
		{
			get => _lastInventur;
			private set => Set(ref _lastInventur, value);
		}

		public decimal GewichtMax
		{
			get => _gewichtMax;
			private set => Set(ref _gewichtMax, value);
		}

		public override void OnAppearing()
		{
			base.OnAppearing();

			// Handlers are attached before either request is started, so a reply that arrives
			// quickly is still handled.
			GetLagerPlatzById.OnSucceeded += SetInfo;
			GetLagerPlatzById.OnThrewException += ExceptionHandler.HandleException;

			// Failures of the article list go to HandleOptionalListException rather than the
			// general handler used for the details request.
			ArtikelListViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;

			FindArtikelAufLagerplatz();
			FindLagerplatzInfo();
		}

		public override void OnDisappearing()
		{
			base.OnDisappearing();

			// A still-running request is cancelled before its handlers are removed, so a late
			// reply does not update a view that is no longer shown.
			GetLagerPlatzById.Cancel();
			GetLagerPlatzById.OnSucceeded -= SetInfo;
			GetLagerPlatzById.OnThrewException -= ExceptionHandler.HandleException;

			ArtikelListViewModel.Cancel();
			ArtikelListViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
		}

		private void SetInfo()
		{
			// Runs when the by-id request succeeds. Typ and Status become display text through
			// their formatters, and WmsInventurDatum is converted with ToShortDateTime.
			var result = GetLagerPlatzById.Result;
			Name = result.Name;
			GewichtMax = result.GewichtMax;
			Kommentar = result.Kommentar;
			Typ = _warenLagerPlatzTypFormatter.FormatEnum(result.Typ);
			Status = _warenLagerPlatzStatusFormatter.FormatEnum(result.Status);
			LastInventur = DateTimeFormatter.ToShortDateTime(result.WmsInventurDatum);
		}

		private void FindArtikelAufLagerplatz()
		{
			// When the list's request is not of this interface type, no PlatzId is set and no
			// refresh happens, so the article list stays as it was.
			if (ArtikelListViewModel.ServiceRequest is IGetAllArtikelAufWarenLagerPlatzServiceRequest artikelAufPlatzInDerKorrekturServiceRequest)
			{
				artikelAufPlatzInDerKorrekturServiceRequest.PlatzId = _currentLagerPlatz.Key;
				ArtikelListViewModel.Refresh();
			}
		}

		private void FindLagerplatzInfo()
		{
			// The id is set before Refresh so that the request loads this place.
			GetLagerPlatzById.LagerPlatzId = _currentLagerPlatz.Key;
			GetLagerPlatzById.Refresh();
		}
	}
}
