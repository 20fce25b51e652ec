/*
 * An article that carries one replenishment position: position and storage-place keys, counts for
 * the picking cart and the target place, best-before date, batch, subset data, target area and
 * article storage list. AssignValuesFrom copies the base article values, and copies these fields
 * too when the source is the same type.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
	public class NachschubProduktionArtikel : Artikel.Artikel
	{
		public int PositionKey { get; set; }
		public int WarenLagerPlatzKey { get; set; }
		public decimal AnzahlPickwagen { get; set; }
		public decimal AnzahlZielplatz { get; set; }
		public DateTime Mhd { get; set; }
		public string? ChargeNummer { get; set; }
		public string? SubsetNumber { get; set; }
		public string? SubsetDimension { get; set; }
		public NachschubZielbereich Zielbereich { get; set; }
		public List<ArtikelSpeicherMitFaktor>? ArtikelSpeicherList { get; set; }


		public override void AssignValuesFrom(Artikel.Artikel other)
		{
			base.AssignValuesFrom(other);
			// For a plain Artikel source, the extra fields keep their current values.
			if (other is NachschubProduktionArtikel nachschubProduktionArtikel)
			{
				PositionKey = nachschubProduktionArtikel.PositionKey;
				WarenLagerPlatzKey = nachschubProduktionArtikel.WarenLagerPlatzKey;
				AnzahlPickwagen = nachschubProduktionArtikel.AnzahlPickwagen;
				AnzahlZielplatz = nachschubProduktionArtikel.AnzahlZielplatz;
				Mhd = nachschubProduktionArtikel.Mhd;
				ChargeNummer = nachschubProduktionArtikel.ChargeNummer;
				SubsetNumber = nachschubProduktionArtikel.SubsetNumber;
				SubsetDimension = nachschubProduktionArtikel.SubsetDimension;
				// Zielbereich and ArtikelSpeicherList are assigned by reference, so both objects
				// then share the same instances.
				Zielbereich = nachschubProduktionArtikel.Zielbereich;
				ArtikelSpeicherList = nachschubProduktionArtikel.ArtikelSpeicherList;
			}
		}
	}
}
