/*
 * Models one permission as a KeyObject with a name and description, and lists the mobile right
 * keys as an enum whose members carry explicit numeric values.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
	/// <summary>
	/// Equality and hashing come from KeyObject, so two permissions with the same Key are equal
	/// whatever their Name or Beschreibung.
	/// </summary>
	public class Berechtigung : KeyObject
	{
		/// <summary>
		/// Every member has an explicit value, and the values are neither sequential nor in
		/// declaration order. A new right therefore needs its own unused number, and changing an
		/// existing value changes which right a stored or received number maps to. Casting an int
		/// that no member uses gives an unnamed enum value without an error.
		/// </summary>
		public enum MobileRechtKey
		{
			InfoDialog = 47,
			InfoBoxTauschen = 657,
			/// <summary>
			/// Packtisch variants have values of their own, so holding a right does not imply
			/// holding its Packtisch counterpart, and each must be checked separately.
			/// </summary>
			PacktischInfoDialog = 599,


			Minusbuchung = 48,
			PacktischMinusbuchung = 600,


			Plusbuchung = 49,
			PacktischPlusbuchung = 601,


			Umlagerung = 50,


			Inventur = 51,
			InventurOhneReihenfolge = 68,
			InventurAnlegen = 595,
			InventurBuchen = 596,
			PacktischInventur = 602,
			PacktischInventurAnlegen = 603,
			PacktischInventurBuchen = 604,


			Einlagerung = 52,
			EinlagerungKomplettenPlatz = 201,
			PacktischEinlagerung = 605,


			Wareneingang = 53,
			PacktischWareneingang = 606,
			FreierWareneingang = 564,
			PacktischFreierWareneingang = 607,


			Sammelkommissionierung = 54,
			SammelkommissionierungFehlbestandAusbuchen = 55,
			SammelkommissionierungMengeNichtReservieren = 56,
			SammelkommissionierungPicklisteAnlegen = 566,
			SammelkommissionierungPicklisteLoeschen = 683,
			SammelkommissionierungArtikelnummerUebernehmen = 775,
			PacktischSammelkommissionierung = 608,
			PacktischSammelkommissionierungFehlbestandAusbuchen = 609,
			PacktischSammelkommissionierungPicklisteAnlegen = 611,
			PacktischSammelkommissionierungPicklisteLoeschen = 685,
			PacktischSammelkommissionierungArtikelnummerUebernehmen = 776,


			RollendeKommissionierung = 57,
			RollendeKommissionierungFehlbestandAusbuchen = 58,
			RollendeKommissionierungMengeNichtReservieren = 59,
			RollendeKommissionierungPicklisteAnlegen = 567,
			RollendeKommissionierungPicklisteLoeschen = 684,
			RollendeKommissionierungArtikelnummerUebernehmen = 777,


			BoxenFuellen = 167,
			PacktischBoxenFuellen = 612,


			SammelUmlagerung = 198,
			SammelUmlagerungKomplettenPlatz = 199,
			SammelUmlagerungKomplettenWagen = 200,
			SammelUmlagerungLagerDirekt = 311,
			SammelUmlagerungLagerStrecke = 312,
			PacktischSammelUmlagerung = 613,
			PacktischSammelUmlagerungDirekt = 614,
			PacktischSammelUmlagerungStrecke = 615,


			Artikelzustand = 322,
			PacktischArtikelzustand = 616,

			Nachschub = 353,

			Retoure = 619,
			RetoureBearbeiten = 620,
			RetoureStatusSetzen = 621,
			RetoureLoeschen = 622,
            RetoureKommentarExtern = 623,
            PacktischRetoure = 672,
            PacktischRetoureBearbeiten = 673,
            PacktischRetoureStatusSetzen = 674,
            PacktischRetoureLoeschen = 675,
            PacktischRetoureKommentarExtern = 676,

            ManuelleWorkflows  = 545,
            PacktischManuelleWorkflows = 617,
            SelectPlatzByTouch = 568,
            MengeneingabeEnabled = 639,
		    NachschubProduktion = 671,
            /// <summary>
            /// PermanentInventur and SkipPermanentInventur are two separate values; holding one
            /// says nothing about the other.
            /// </summary>
            PermanentInventur = 686,
            SkipPermanentInventur = 687

		}


		#region Properties

		/// <summary>
		/// Hier wird auch der englische Name gespeichert.
		/// </summary>
		public string Name { get; set; }

		public string Beschreibung { get; set; }

		#endregion
	}
}
