/*
 * Lets the user pick an article on the storage place already held in the shared IMinusbuchung
 * object, for a minus booking. The constructor limits both the keyword search request and the
 * full-list request to that place's id. When an article entry is finished, the comment rule is
 * checked first. Only then are the comment and the chosen booking article written back to the
 * shared object. A missing place still yields requests with PlatzId 0.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung
{
	public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer>
	{
		private readonly IMinusbuchung _minusbuchung;

		public SelectArtikelViewModel(
			IPageViewModelParams parameters,
			IMinusbuchung minusbuchung,
			IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
			IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest) :
			base(parameters,
				getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
				getAllArtikelAufWarenLagerPlatzServiceRequest)
		{
			// Throws before the next lines read minusbuchung, so the null-conditional on it there
			// never matters; only a null LagerPlatz falls back to 0.
			_minusbuchung = minusbuchung ?? throw new ArgumentNullException(nameof(minusbuchung));
			// Both requests get the same id, so a keyword search and the unfiltered list always
			// cover the same place.
			getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = minusbuchung?.LagerPlatz?.Key ?? 0;
			getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = minusbuchung?.LagerPlatz?.Key ?? 0;
			ArtikelEingabe.IsCommentVisible = true;
			ArtikelEingabe.DoCheckForMhdLizenz = false;
			Title = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Title");
		}

		protected override void ContinueWithArtikelEingabe(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
		{
			// A null anywhere in the user-state chain is treated as "comment not required".
			var istKommentarPflichtMinusbuchung = UserStateViewModel?.UserState?.Options?.IstKommentarPflichtMinusbuchung;
			// IsNullOrWhiteSpace also rejects a comment made only of spaces.
			if ((istKommentarPflichtMinusbuchung ?? false) && string.IsNullOrWhiteSpace(ArtikelEingabe.Comment))
			{
				var message = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Kommentar_Fehlt");
				TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, message);
				ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
				// Returning here leaves Comment and BuchungArtikel on the shared object untouched.
				return;
			}

			_minusbuchung.Comment = ArtikelEingabe.Comment;
			_minusbuchung.BuchungArtikel = buchungArtikel;
		}

		/// <summary>
		/// The template set type is ignored; the chosen place is returned for every type.
		/// </summary>
		protected override KeyObject GetCurrentObjekt(Model.Drucken.VorlagensetTyp mobileVorlagensetTyp)
		{
			return _minusbuchung?.LagerPlatz;
		}
	}
}
