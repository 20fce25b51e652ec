/*
 * Handles the other direction of a minus booking: the article is known and the user supplies the
 * storage place to book from. The place can be typed into the entry, or picked from the list of
 * occupied places shown by BelegtePlaetzeViewModel. Each path has its own EingabeFinished
 * overload. Both apply the same comment rule from the user options, copy the comment onto the
 * shared IMinusbuchung, and then call PerformMinusbuchung with the article info and a place.
 * Errors from the place lookup are split into a localized "occupied place not found" scan error
 * and everything else.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using Article = CYLATRO.WMS.MobileApp.Model.Artikel.Artikel;
using ArticleAufWareLagerPlatzMithMhdCharges = CYLATRO.WMS.MobileApp.Model.Artikel.ArtikelAufPlatzMitMhdChargen;

namespace CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung
{
	public class SelectLagerPlatzFromArtikelViewModel : SelectLagerPlatzFromArtikelViewModel<WarenBuchungArtikelInfoWithSeriennummer>
	{
		public SelectLagerPlatzFromArtikelViewModel(
			IPageViewModelParams parameters,
			IMinusbuchung minusbuchung,
			IGetArtikelByIdAndLagerplatzAsync warenLagerPlatzByArtikel) : base (parameters, warenLagerPlatzByArtikel)
		{
			// Unlike the article selection, the shared booking object is exposed as a public
			// property here.
			Minusbuchung = minusbuchung ?? throw new ArgumentNullException(nameof(minusbuchung));
			ArtikelEingabe.IsCommentVisible = true;
			// This screen turns on the proof that the MHD/charge is available, and like the
			// article selection it turns off the MHD licence check.
			ArtikelEingabe.ProofMhdChargeIsAvailable = true;
			ArtikelEingabe.DoCheckForMhdLizenz = false;
			Title = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_Title");
			// The list of occupied places gets its own localized title.
			BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_BelegtePlaetze");
		}

		public IMinusbuchung Minusbuchung { get; }

		/// <summary>
		/// Overload for a place typed into the entry, as opposed to one picked from the list.
		/// </summary>
		protected override void EingabeFinished(WarenBuchungArtikel<Article, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
		{
			var istKommentarPflichtMinusbuchung = UserStateViewModel?.UserState?.Options?.IstKommentarPflichtMinusbuchung;
			// IsNullOrEmpty lets a comment of only spaces through, while the article selection
			// screen rejects it.
			if ((istKommentarPflichtMinusbuchung ?? false) && string.IsNullOrEmpty(ArtikelEingabe.Comment))
			{
				var message = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Kommentar_Fehlt");
				TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, message);
				ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
				return;
			}

			Minusbuchung.Comment = ArtikelEingabe.Comment;
			// Only Name is filled from the typed text; every other property of the new place keeps
			// its default value.
			Minusbuchung.PerformMinusbuchung(buchungArtikel.ArtikelInfo, new WarenLagerPlatz
			{
				Name = ArtikelEingabe.Lagerplatz
			});
		}

		/// <summary>
		/// Locations picked from the list are checked for the required comment and then booked.
		/// </summary>
		protected override void EingabeFinished(WarenBuchungArtikel<ArticleAufWareLagerPlatzMithMhdCharges, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel, WarenLagerPlatz warenLagerPlatz)
		{
			var istKommentarPflichtMinusbuchung = UserStateViewModel?.UserState?.Options?.IstKommentarPflichtMinusbuchung;
			if ((istKommentarPflichtMinusbuchung ?? false) && string.IsNullOrEmpty(ArtikelEingabe.Comment))
			{
				var message = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Kommentar_Fehlt");
				TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, message);
				ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
				return;
			}

			Minusbuchung.Comment = ArtikelEingabe.Comment;
			// The place object picked from the list is handed on as is, with all of its fields.
			Minusbuchung.PerformMinusbuchung(buchungArtikel.ArtikelInfo, warenLagerPlatz);
		}

		protected override void LagerPlatz_OnThrewException(Exception e)
		{
			// Exact type comparison: a subclass of NotFoundException does not match and goes to
			// the general ExceptionHandler.
			if (e.GetType() == typeof(NotFoundException))
			{
				TextBroadcastService.Broadcast(TextBroadcastType.SCAN_ERROR, LocalizationProvider.Localize("Minusbuchung_SelectLagerPlatz_BelegterPlatzNotFound"));
				return;
			}

			ExceptionHandler.HandleException(e);
		}
	}
}
