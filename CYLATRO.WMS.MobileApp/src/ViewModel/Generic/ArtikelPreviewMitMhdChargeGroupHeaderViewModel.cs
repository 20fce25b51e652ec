/*
 * Builds the group header for one article on a location that has MHD or charge entries. Its title
 * shows the formatted current quantity against the pick-list quantity, then " x " and the article
 * name. The title is rebuilt on the main thread whenever the model reports a change named
 * "Children". The header subscribes to the model's PropertyChanged in the constructor and
 * unsubscribes in Dispose, so it has to be disposed before the model stops holding a reference to
 * it.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelPreviewMitMhdChargeGroupHeaderViewModel<TArtikel> : ArtikelPreviewModel<TArtikel> where TArtikel : ArtikelAufPlatzMitMhdChargen
	{
		public ArtikelPreviewMitMhdChargeGroupHeaderViewModel(IBaseViewModelParams parameters,
			IImageProvider imageProvider, TArtikel artikelAufPlatzMitMhdChargen)
			: base(parameters,
				imageProvider, artikelAufPlatzMitMhdChargen)
		{
			UpdateTitle();

			DefinedModel.PropertyChanged += DefinedModel_PropertyChanged;

			// ArtikelZustand is optional; when it is missing, ZustandDetail and Color stay null.
			if (artikelAufPlatzMitMhdChargen.ArtikelZustand != null)
			{
				ZustandDetail = artikelAufPlatzMitMhdChargen.ArtikelZustand.Name;
				Color = artikelAufPlatzMitMhdChargen.ArtikelZustand.Color;
			}
		}

		public string ZustandDetail { get; set; }

		public string Color { get; set; }

		public bool HasDifferentMhdChargen()
		{
			// Gives true only for two or more children, so zero or one child gives false.
			return DefinedModel.Children.Count > 1;
		}

		protected override void Dispose(bool disposing)
		{
			if (DefinedModel != null)
				DefinedModel.PropertyChanged -= DefinedModel_PropertyChanged;
			base.Dispose(disposing);
		}

		protected override string GetTitle()
		{
			// Without a quantity formatter the title falls back to the base title, which is the
			// article name alone.
			if (MengeFormatter == null)
				return base.GetTitle();

			var menge = MengenUtils.GetAnzahl(DefinedModel.StueckzahlAktuell, DefinedModel.MengeAktuell);
			var anzahlPlaetze = MengenUtils.GetAnzahl(DefinedModel.StueckzahlAufPickliste, DefinedModel.MengeAufPickliste);

			return MengeFormatter.FormatMengeAufPlatz(menge, anzahlPlaetze) + " x " + DefinedModel.Name;
		}

		private void DefinedModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change to "Children" rebuilds the title; changes to any other property are
			// ignored here.
			if (e.PropertyName.Equals("Children"))
			{
				// The title is assigned through the main-thread dispatcher, so bindings see the
				// update on that thread wherever the event was raised.
				MainThreadDispatcher.Invoke(() => Title = GetTitle());
			}
		}
	}
}
