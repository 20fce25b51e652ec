/*
 * Seeds an in-memory data provider with fixed sample data for packing-table scenarios by
 * overriding the base class's Initialize methods for users, warehouses, storage places, stock,
 * receipts, orders, inventories and pick lists. Stock and receipts are all booked onto the first
 * entry of Lagerplaetze, which InitializeLagerplaetze sets to a single place with Key 0. That list
 * must therefore be filled before the stock, receipt, order and inventory methods run. The helpers
 * find articles and orders by exact name or number with First, so a sample value missing from the
 * lists throws InvalidOperationException. Permissions are derived only from the login name passed
 * to GetBenutzerRechte.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
	public class PacktischDataProvider : DataProvider
	{
		/// <summary>
		/// Last inventory key handed out by AddInventur. It starts at 0, so the five seeded
		/// inventories get keys 1 to 5 in creation order.
		/// </summary>
		private int _latestInventurId;

		public PacktischDataProvider(ILogger logger, IFormulaService formulaService, ICurrentDateProvider currentDateProvider) : base(logger, formulaService, currentDateProvider)
		{
		}

		/// <summary>
		/// Every user gets the twelve base rights. Any name other than basisRechte also gets nine
		/// extended rights plus both transfer variants, except that nurDirektUmlagern loses Strecke
		/// and nurStreckenlager loses Direkt.
		/// </summary>
		public override List<Berechtigung> GetBenutzerRechte(string currentUserName)
		{
			var rechte = new List<Berechtigung>
			{
				CreateRecht(Berechtigung.MobileRechtKey.PacktischInfoDialog),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischMinusbuchung),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischPlusbuchung),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelUmlagerung),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischEinlagerung),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischWareneingang),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischFreierWareneingang),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelkommissionierung),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischInventur),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischBoxenFuellen),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischArtikelzustand),
				CreateRecht(Berechtigung.MobileRechtKey.PacktischRetoure),
			};

			// string.Equals compares ordinally and is case-sensitive, and a null name throws
			// NullReferenceException here. Example: basisRechte gets 12 rights, admin gets 12 + 9
			// + 2 = 23, nurDirektUmlagern gets 22.
			if (!currentUserName.Equals("basisRechte"))
			{
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelkommissionierungFehlbestandAusbuchen));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelkommissionierungPicklisteAnlegen));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelkommissionierungPicklisteLoeschen));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischInventurAnlegen));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischInventurBuchen));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischManuelleWorkflows));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischRetoureBearbeiten));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischRetoureStatusSetzen));
				rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischRetoureLoeschen));
				if (!currentUserName.Equals("nurDirektUmlagern")) rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelUmlagerungStrecke));
				if (!currentUserName.Equals("nurStreckenlager")) rechte.Add(CreateRecht(Berechtigung.MobileRechtKey.PacktischSammelUmlagerungDirekt));
			}

			return rechte;
		}

		protected override void InitializeWarenLager()
		{
			base.InitializeWarenLager();

			// ToList copies the matching warehouses before the loop adds to WarenLager, so the
			// collection is not changed while it is being enumerated.
			WarenLager
				.Where(w => w.LagerTyp == UmlagerungsWarenLager.WarenLagerTyp.WmsLager)
				.ToList()
				.ForEach(wmsLager =>
				{
					// The added entry reuses the warehouse key and takes key + 1 as its place key,
					// so warehouse 3 yields an entry with WarenLagerPlatzKey 4.
					WarenLager.Add(new UmlagerungsWarenLager
					{
						WarenLagerKey = wmsLager.WarenLagerKey,
						Name = "we",
						Kuerzel = "Wareneingang",
						LagerTyp = UmlagerungsWarenLager.WarenLagerTyp.WarenLagerPlatz,
						WarenLagerPlatzKey = wmsLager.WarenLagerKey + 1
					});
				});

			// OrderBy is stable, so each original warehouse, which was added earlier, stays
			// directly before its new entry with the same key.
			WarenLager = WarenLager.OrderBy(w => w.WarenLagerKey).ToList();
		}

		/// <summary>
		/// Each call is a separate booking of 1 unit. The same article is booked again for each
		/// further charge or MHD, so the Weider bar gets four bookings across two charges and two
		/// dates.
		/// </summary>
		protected override void InitializeBestand()
		{
			// Einzelne Artikel ohne Charge / MHD
			PerformPlusbuchung("Pulsuhr", 1);
			// Artikel mit Mindesthaltbarkeitsdatum
			PerformPlusbuchung("Energy Cake Riegel 24x125g Kokos", 1, null, new DateTime(2050, 01, 01));
			PerformPlusbuchung("Energy Cake Riegel 24x125g Mandel", 1, null, new DateTime(2050, 01, 01));
			PerformPlusbuchung("Energy Cake Riegel 24x125g Mandel", 1, null, new DateTime(2050, 01, 02));
			// Artikel mit Chargennummern
			PerformPlusbuchung("All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", 1, "4711");
			PerformPlusbuchung("All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch", 1, "4712");
			// Artikel mit Chargennummern und Mindesthaltbarkeitsdatum
			PerformPlusbuchung("Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5048", new DateTime(2060, 01, 01));
			PerformPlusbuchung("Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5048", new DateTime(2060, 01, 02));
			PerformPlusbuchung("Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5053", new DateTime(2060, 01, 01));
			PerformPlusbuchung("Weider 52% Protein Bar 24x50g Milchschokolade", 1, "5053", new DateTime(2060, 01, 02));
		}

		/// <summary>
		/// basisRechte, nurDirektUmlagern and nurStreckenlager are the logins GetBenutzerRechte
		/// treats specially; all other logins get the full rights.
		/// </summary>
		protected override void InitializeUsers()
		{
			Users = new List<BenutzerForFake>
			{
				new BenutzerForFake{ Key = 1, LoginName = "admin", Name = "Admin" },
				new BenutzerForFake{ Key = 2, LoginName = "ohneMhdLizenz", Name = "OhneMhdLizenz" },
				new BenutzerForFake{ Key = 3, LoginName = "packtischPro", Name = "PacktischPro" },
				new BenutzerForFake{ Key = 4, LoginName = "basisRechte", Name = "BasisRechte" },
				new BenutzerForFake{ Key = 5, LoginName = "nurDirektUmlagern", Name = "NurDirektUmlagern" },
				new BenutzerForFake{ Key = 6, LoginName = "nurStreckenlager", Name = "NurStreckenlager" },
				new BenutzerForFake{ Key = 7, LoginName = "hinweise", Name = "Hinweise"}
			};

			foreach (var user in Users)
			{
				// Each call creates a new options object, so changing one user's options leaves
				// the others unchanged.
				user.Options = GetOptionenForUser();
			}
		}

		/// <summary>
		/// Builds and performs four receipts against existing supplier orders. The order numbers
		/// and article names must exist in LieferantenBestellungen and ArtikelList, or First
		/// throws.
		/// </summary>
		protected override void InitializeEinlagerungen()
		{
			Einlagerungen = new List<EinlagerungForFake>();

			var einlagerung = CreateEinlagerung("BE2017111023", "Crosstrainer", 2, 254);
			PerformEinlagerung(einlagerung);

			einlagerung = CreateEinlagerung("BE2017111023", "Laufband", 5, 186.42M);
			PerformEinlagerung(einlagerung);

			einlagerung = CreateEinlagerung("BE2017111024", "Crosstrainer", 1, 254);
			PerformEinlagerung(einlagerung);

			einlagerung = CreateEinlagerung("5662", "Joola Falcon Medium Tischtennisschläger Griff Anatomisch", 1, 10);
			PerformEinlagerung(einlagerung);
		}

		/// <summary>
		/// Builds a receipt with exactly one article line, on the first storage place and dated
		/// CurrentDateProvider.Now.
		/// </summary>
		private EinlagerungForFake CreateEinlagerung(string bestellNr, string artikelName, decimal menge, decimal ekNetto)
		{
			var einlagerung = new EinlagerungForFake
			{
				LieferantenBestellungKey = LieferantenBestellungen.First(b => b.BestellNr == bestellNr).Key,
				WarenLagerPlatzKey = Lagerplaetze.First().Key,
				Lieferdatum = CurrentDateProvider.Now
			};

			var artikelInfo = new WarenBuchungArtikelInfoEinlagerung();
			var artikel = ArtikelList.First(a => a.Name == artikelName);
			artikelInfo.Key = artikel.Key;
			artikelInfo.Stueckzahl = menge;
			// Serial numbers are requested for the full quantity only for stock articles; other
			// articles pass a count of 0. The int cast truncates, so a menge of 2.5 would request
			// 2.
			artikelInfo.Seriennummern = CreateSeriennummern(artikel.Key, artikel.IsSeriennummerverfolgung, artikel.IsLagerArtikel ? (int)menge : 0);
			artikelInfo.EkNetto = ekNetto;

			einlagerung.Artikel = new List<WarenBuchungArtikelInfoEinlagerung>
			{
				artikelInfo
			};

			return einlagerung;
		}

		protected override void InitializeLagerBereiche()
		{
			WarenLagerBereiche = new List<WarenLagerBereichForFake>();
		}

		/// <summary>
		/// One standard place with Key 0. Every helper that uses Lagerplaetze.First() books onto
		/// it, and AddInventur attaches this list to each inventory.
		/// </summary>
		protected override void InitializeLagerplaetze()
		{
			Lagerplaetze = new List<WarenLagerPlatzForFake>
			{
				new WarenLagerPlatzForFake { Key = 0, Name = "Lager", Typ = LagerPlatzTyp.Standard }
			};
		}

		/// <summary>
		/// Creates four customer orders. For the first three, stock is booked right after each
		/// article is added. The fourth order gets no bookings here.
		/// </summary>
		protected override void InitializeBestellungen()
		{
			Auftraege = new List<AuftragForFake>();

			var bestellung = new AuftragForFake
			{
				AuftragsNr = "AU201003244"
			};


			var artikel = AddArtikelToBestellung(bestellung, 2, "Energy Cake Riegel 24x125g Mandel");
			// The total booked quantity of 3 exceeds the ordered 2 and is split over two MHD
			// dates.
			PerformPlusbuchung(artikel, 2, null, NextYear);
			PerformPlusbuchung(artikel, 1, null, NextYearAndOneDay);


			artikel = AddArtikelToBestellung(bestellung, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
			PerformPlusbuchung(artikel, 1, "4711");
			PerformPlusbuchung(artikel, 1, "4712");

			artikel = AddArtikelToBestellung(bestellung, 1, "Weider 52% Protein Bar 24x50g Milchschokolade");
			PerformPlusbuchung(artikel, 1, "5048", NextYear);
			PerformPlusbuchung(artikel, 1, "5048", NextYearAndOneDay);
			PerformPlusbuchung(artikel, 1, "5053", NextYear);
			PerformPlusbuchung(artikel, 1, "5053", NextYearAndOneDay);

			AddBestellung(bestellung);
			
			bestellung = new AuftragForFake
			{
				AuftragsNr = "AU201003245"
			};

			artikel = AddArtikelToBestellung(bestellung, 2, "Lacoste L.12.12. White Eau de Toilette 50 ml");
			PerformPlusbuchung(artikel, 100);
			artikel = AddArtikelToBestellung(bestellung, 1, "Lacoste pour Femme SET - EDP 50 ml + DG 50 ml + BC 50 ml");
			PerformPlusbuchung(artikel, 100);

			AddBestellung(bestellung);

			bestellung = new AuftragForFake
			{
				AuftragsNr = "AU201003254"
			};

			// A fractional ordered quantity of 0.3 against a stock of 1.
			artikel = AddArtikelToBestellung(bestellung, 0.3M, "Skiwachs");
			PerformPlusbuchung(artikel, 1);

			AddBestellung(bestellung);
			
			// The dates are relative to CurrentDateProvider.Now: created six days ago, delivery
			// date yesterday.
			bestellung = new AuftragForFake
			{
				AuftragsNr = "AU20210420",
				Erstellt = CurrentDateProvider.Now.AddDays(-6),
				Lieferdatum = CurrentDateProvider.Now.AddDays(-1),
				Adresse = "Musterweg 1, 12345 Musterstadt",
				Kundenname = "Beispielhandel GmbH",
			};

			AddArtikelToBestellung(bestellung, 5, "Energy Cake Riegel 24x125g Mandel");
			AddArtikelToBestellung(bestellung, 5, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
			AddArtikelToBestellung(bestellung, 5, "Weider 52% Protein Bar 24x50g Milchschokolade");
			// No stock is booked in this provider for either Proteinriegel article.
			AddArtikelToBestellung(bestellung, 20, "Proteinriegel, Müsli, 4er Pack");
			AddArtikelToBestellung(bestellung, 10, "Proteinriegel, Nougat, 4er Pack");

			AddBestellung(bestellung);
		}

		protected override void InitializeKommissionierwagen()
		{
			// keine Kommissionierwagen
		}

		/// <summary>
		/// AddArtikelToInventur raises VerbliebeneElemente once per article, and AddInventur
		/// assigns the keys.
		/// </summary>
		protected override void InitializeInventuren()
		{
			Inventuren = new List<InventurForFake>();

			var inventur = new InventurPacktischForFake
			{
				AngelegtAm = new DateTime(2018, 04, 20, 13, 18, 10),
				Status = InventurStatus.Angelegt
			};
			AddArtikelToInventur(inventur, "AN10220");
			AddArtikelToInventur(inventur, "AN2113");
			AddInventur(inventur);

			inventur = new InventurPacktischForFake
			{
				AngelegtAm = new DateTime(2018, 06, 14, 15, 30, 04),
				Status = InventurStatus.Angelegt
			};
			AddArtikelToInventur(inventur, "01039922-0001");
			AddArtikelToInventur(inventur, "AS5130");
			AddArtikelToInventur(inventur, "01-02-04");
			AddInventur(inventur);

			inventur = new InventurPacktischForFake
			{
				AngelegtAm = new DateTime(2018, 08, 20, 13, 18, 10),
				Status = InventurStatus.Angelegt
			};
			AddArtikelToInventur(inventur, "987654-1");
			AddArtikelToInventur(inventur, "987654-2");
			AddArtikelToInventur(inventur, "987654-3");
			AddArtikelToInventur(inventur, "987654-4");
			AddInventur(inventur);


			inventur = new InventurPacktischForFake
			{
				AngelegtAm = new DateTime(2018, 10, 13, 13, 18, 10),
				Status = InventurStatus.Bearbeitung
			};

			// First throws if the first place holds no article.
			var artikelAufPlatz = Lagerplaetze.First().Artikel.First();
			AddArtikelToInventur(inventur, artikelAufPlatz.Nummer);
			AddInventur(inventur);

			// The single article is logged as already counted, so VerbliebeneElemente drops from 1
			// to 0 for this Bearbeitung inventory.
			inventur.Log.Add(artikelAufPlatz);
			inventur.VerbliebeneElemente -= 1;
			
			inventur = new InventurPacktischForFake
			{
				AngelegtAm = new DateTime(2021, 10, 20, 9, 37, 46),
				Status = InventurStatus.Angelegt
			};
			// These are articles without charge or MHD, sorted by number. Adding them directly
			// bypasses AddArtikelToInventur, so the counter is set to 21 by hand. Fewer than 21
			// candidates makes the indexer throw ArgumentOutOfRangeException.
			var artikelToAdd = ArtikelList.Where(a => !a.IsChargeOrMhdArtikel()).OrderBy(a => a.Nummer).ToList();
			for (var i = 0; i < 21; i++)
			{
				inventur.Artikel.Add(artikelToAdd[i]);
			}

			inventur.VerbliebeneElemente = 21;
			AddInventur(inventur);
		}
		
		/// <summary>
		/// Assigns keys in call order and adds every current storage place to the inventory.
		/// </summary>
		private void AddInventur(InventurPacktischForFake inventur)
		{
			_latestInventurId++;
			inventur.Key = _latestInventurId;
			inventur.Plaetze.AddRange(Lagerplaetze);
			Inventuren.Add(inventur);
		}

		protected override void InitializePicklistenVorlagen()
		{
			PicklistenVorlagen = new List<PicklistenVorlageForFake>
			{
				new PicklistenVorlageForFake{ Key = 0, Name = "Pickliste", PicklistenVorlagenTyp = PicklistenVorlageTyp.EazyShipping }
			};
		}

		protected override void InitializePicklisten()
		{
			Picklisten = new List<PicklisteForFake>();
			var pickliste = new PicklisteForFake
			{
				Name = "Pickliste",
				PicklistenVorlagenTyp = PicklistenVorlageTyp.EazyShipping,
				PicklistenTyp = PicklistenTyp.PicklisteAusVorlage,
				LastChange = new DateTime(2018, 02, 02, 14, 10, 59)
			};

			// Refers to the first order created in InitializeBestellungen, so that list must
			// already be filled.
			AddBestellungToPickliste(pickliste, "AU201003244");
			
			AddPickliste(pickliste);
		}

		private void PerformPlusbuchung(string artikelName, decimal menge, string charge = null, DateTime? mhd = null)
		{
			// Resolves the article by exact name; First throws if no article has that name.
			var artikel = ArtikelList.First(a => a.Name == artikelName);
			PerformPlusbuchung(artikel, menge, charge, mhd);
		}

		/// <summary>
		/// Wraps the quantity, charge and optional MHD in a single booking on the first storage
		/// place.
		/// </summary>
		private void PerformPlusbuchung(Artikel artikel, decimal menge, string charge = null, DateTime? mhd = null)
		{
			var platz = Lagerplaetze.First();
			var artikelInfo = new WarenBuchungArtikelInfoWithSeriennummer
			{
				Key = artikel.Key,
				Stueckzahl = menge,
				Charge = charge
			};

			// Mhd is set only when a date is given; a null mhd leaves the property untouched.
			if (mhd.HasValue) artikelInfo.Mhd = mhd.Value;

			var buchung = new SingleWarenBuchung
			{
				ArtikelInfo = artikelInfo
			};

			PerformPlusbuchung(platz.Key, buchung);
		}

		private ClientWarenLagerOptions GetOptionenForUser()
		{
			// Inventory creation period of six months (Month with interval 6), charge and MHD
			// processes on, not a WMS warehouse, and EazyShipping dispatch on.
			return new ClientWarenLagerOptions
			{
				CreateInventurMobilePeriod = TimeInterval.Month,
				CreateInventurMobileInterval = 6,
				IstProzessChargenAktiv = true,
				IstProzessMhdAktiv = true,
				IsWmsLager = false,
				IstVersandprozessEazyShippingAktiv = true
			};
		}

		/// <summary>
		/// Looks up the article by exact number (First throws if it is absent). The counter
		/// increment keeps VerbliebeneElemente equal to the article count, for example 4 for the
		/// third seeded inventory.
		/// </summary>
		private void AddArtikelToInventur(InventurPacktischForFake inventur, string artikelNummer)
		{
			var artikel = ArtikelList.First(l => l.Nummer.Equals(artikelNummer));
			inventur.Artikel.Add(artikel);
			inventur.VerbliebeneElemente++;
		}
	}
}
