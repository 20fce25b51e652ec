/*
 * Drives the goods-receipt step that picks a storage location for the articles of the chosen order
 * or supplier, building on the generic location-selection view model. The constructor sets texts
 * and switches to package mode when the receipt has a delivery-notice package: article input is
 * then turned off and occupied places are hidden. On appearing, the article search is pointed at
 * the open positions of the order or of the supplier, following the receipt's mode. The chosen
 * location and the comment are written straight into the shared receipt object.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using BestellungOrLieferantDomainMode = CYLATRO.WMS.MobileApp.Domain.Wareneingang.BestellungOrLieferantDomainMode;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
	public class SelectLagerPlatzViewModel : SelectLagerPlatzForArtikelListViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
	{
		private readonly ISelectArtikel _selectArtikel;

		public IWareneingang Wareneingang { get; set; }

		/// <summary>
		/// The base class receives the same receipt object; a null receipt or article source throws
		/// ArgumentNullException.
		/// </summary>
		public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzServiceRequest selectLagerPlatz, ISelectArtikel selectArtikel, IWareneingang wareneingang) : base(parameters, selectLagerPlatz, wareneingang)
		{
			Wareneingang = wareneingang ?? throw new System.ArgumentNullException(nameof(wareneingang));
			_selectArtikel = selectArtikel ?? throw new ArgumentNullException(nameof(selectArtikel));
			// A present delivery-notice package means the articles come from the package, so
			// manual article input is turned off and package texts are used.
			var isPaket = Wareneingang.LieferAvisPaket != null;
			ArtikelInputEnabled = !isPaket;
			Title = LocalizationProvider.Localize(isPaket ? "Wareneingang_SelectLagerPlatz_ForPaket_Title" : "Wareneingang_SelectLagerPlatz_Title");
			Instruction = LocalizationProvider.Localize(isPaket ? "Wareneingang_SelectLagerPlatz_ForPaket_Instruction" : "Wareneingang_SelectLagerPlatz_Instruction");
			LagerPlatzTitle = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_LagerPlatz");
			CommentTitle = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Comment");
			MengeTitle = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Menge");
			SubmitButtonText = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Submit_Button_Title");
			LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_LeerePlaetze");
			BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_BelegtePlaetze");
			ArtikelEingabe.RequiresTeilmengenInput = false;
			// Sort handling is requested only for the list of empty places.
			LeerePlaetzeViewModel.ServiceListRequest.AttendSort = true;
		}

		protected override void SetComment(string value)
		{
			Wareneingang.Comment = value;
		}

		protected override string GetComment()
		{
			// Returns an empty string when either the receipt or its comment is null.
			return Wareneingang?.Comment ?? string.Empty;
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);
			ArtikelEingabe.LoadedArtikelContainer = _selectArtikel;
			// Depends on the previous page: in order mode Bestellung must be set, otherwise
			// Lieferant must be set, or reading Key throws. Both the plain and keyword requests
			// get the same key, and the keyword request is the one used for searching.
			if (Wareneingang.Mode == BestellungOrLieferantDomainMode.Bestellung)
			{
				_selectArtikel.OffenePositionenDerBestellung.BestellungId = Wareneingang.Bestellung.Key;
				_selectArtikel.OffenePositionenDerBestellungMitKeyword.BestellungId = Wareneingang.Bestellung.Key;
				ArtikelEingabe.FindArtikelServiceRequest = _selectArtikel.OffenePositionenDerBestellungMitKeyword;
			}
			else
			{
				_selectArtikel.OffenePositionenDesLieferanten.LieferantId = Wareneingang.Lieferant.Key;
				_selectArtikel.OffenePositionenDesLieferantenMitKeyword.LieferantId = Wareneingang.Lieferant.Key;
				ArtikelEingabe.FindArtikelServiceRequest = _selectArtikel.OffenePositionenDesLieferantenMitKeyword;
			}
		}

		protected override void SetLagerPlatz(CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz lagerPlatz)
		{
			Wareneingang.LagerPlatz = lagerPlatz;
		}

		protected override void LagerPlatz_OnThrewException(Exception e)
		{
			// Only an exact NotFoundException becomes a location-not-found warning; any other
			// exception goes to the general handler.
			if (e.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
			{
				var localize = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_LagerPlatzNotFound");
				TextBroadcastService.Broadcast(TextBroadcastType.Warning, localize);
			}
			else
			{
				ExceptionHandler.HandleException(e);
			}
		}

		protected override WarenBuchungArtikelViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> CreateArtikelViewModel(
			CYLATRO.WMS.MobileApp.Model.WarenBuchung.WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> warenBuchungArtikel)
		{
			// Creates this namespace's WarenBuchungArtikelViewModel, which shows the booked count
			// next to the remaining open amount.
			return CreateViewModel<WarenBuchungArtikelViewModel>(warenBuchungArtikel);
		}

		protected override bool ShouldBelegtePlaetzeBeVisible()
		{
			// Occupied places are shown only if the base rule allows it and no delivery-notice
			// package is being received.
			return base.ShouldBelegtePlaetzeBeVisible() && Wareneingang.LieferAvisPaket == null;
		}
	}
}
