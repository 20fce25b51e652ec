/*
 * Seeds the in-memory data of DataProvider with suppliers, articles with their package variants,
 * storage areas, supplier orders and completed stock-ins. Each Initialize method first assigns a
 * new empty list to its property and then fills it through Add and Create helpers, one entry at a
 * time. The lists are linked only by repeated strings: orders name their supplier by the Firma
 * text and their articles by the Name text, and stock-ins name their order by BestellNr.
 * InitializeArtikel reads ZustandList, so that list must already be filled and non-empty when it
 * runs. Every method is protected virtual, so a subclass can replace any of these data sets
 * separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Builds the supplier orders, each in the same four steps: create the order object, attach
        /// a supplier by name, add article lines by quantity and article name, then register the
        /// order with AddLieferantenBestellung. The supplier strings are identical to Firma values
        /// set in InitializeLieferanten, and the article strings are identical to Name values set
        /// in InitializeArtikel. Renaming an entry on either side without the other breaks that
        /// textual match. The orders are added neither in BestellNr nor in Erstellt order, so
        /// anything that expects a sorted list has to sort it itself.
        /// </summary>
        protected virtual void InitializeLieferantenBestellungen()
        {
            // Assigning a new list drops whatever the property held before, so a second call
            // rebuilds the orders instead of adding to an earlier set.
            LieferantenBestellungen = new List<LieferantenBestellungForFake>();
            // This is the only order that sets BezugsAuftragsNr, FremdbelegNr and Kommentar; every
            // later order sets just BestellNr, Erstellt and Lieferdatum.
            var curLieferantenBestellung = new LieferantenBestellungForFake
                                                  {
                                                      BestellNr = "BE2017111023",
                                                      Erstellt = new DateTime(2017, 10, 27, 14, 3, 39),
                                                      Lieferdatum = new DateTime(2017, 10, 28),
                                                      BezugsAuftragsNr = "AU2155477784",
                                                      FremdbelegNr = "FR555989874",
                                                      Kommentar = "Artikel müssen in Kommissionierbereich gelagert werden"
                                                  };
            // The name given here is the Firma of supplier 201604059; the same supplier is used
            // again for BE2017111024 and BE2017111030.
            SetLieferantToBestellung(curLieferantenBestellung, "Kramer Sportbedarf");
            // The quantity comes before the article name. This order gets three lines: 5
            // Crosstrainer, 5 of the children's trousers and 8 Laufband.
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 5, "Crosstrainer");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 5, "Kinder-Jogginghose, 128");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 8, "Laufband");
            // AddLieferantenBestellung comes only after all lines are added, so the order is
            // registered with its lines already in place.
            AddLieferantenBestellung(curLieferantenBestellung);

            // 2. Bestellung mit abzuwickelnden LA-Paketen
            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "BE2017111024",
                        Erstellt = new DateTime(2017, 10, 28, 14, 3, 39),
                        Lieferdatum = new DateTime(2017, 10, 29)
                    };
            SetLieferantToBestellung(curLieferantenBestellung, "Kramer Sportbedarf");
            // The package has to be created before the article line, because the returned package
            // object is passed into the next call. The digit string is only an identifier and is
            // used as given.
            var lieferAvisPaketForFake = AddLieferavisPaketToLieferantenBestellung(curLieferantenBestellung, "2021222324252627282930");
            // This is the only four-argument call of AddArtikelToLieferantenBestellung in this
            // method; it ties the 2 Crosstrainer of this order to the package created above rather
            // than leaving the line without a package.
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 2, "Crosstrainer", lieferAvisPaketForFake);
            AddLieferantenBestellung(curLieferantenBestellung);

            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "BE2017111021",
                        Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
                        Lieferdatum = new DateTime(2017, 11, 26)
                    };
            // This order and BE2017111030 order the same article, the MHD and batch-tracked drink,
            // from two different suppliers (100 and 10 units). Both have the same Erstellt and
            // Lieferdatum values.
            SetLieferantToBestellung(curLieferantenBestellung, "Fitness und Ernährung");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 100, "Isotonischer Drink, 0,5-Liter-Flasche");
            AddLieferantenBestellung(curLieferantenBestellung);

            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "BE2017111030",
                        Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
                        Lieferdatum = new DateTime(2017, 11, 26)
                    };
            SetLieferantToBestellung(curLieferantenBestellung, "Kramer Sportbedarf");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 10, "Isotonischer Drink, 0,5-Liter-Flasche");
            AddLieferantenBestellung(curLieferantenBestellung);

            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "BE2017111031",
                        Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
                        Lieferdatum = new DateTime(2017, 11, 26)
                    };
            // This is the largest order, with eleven lines. All quantities are 1 except the cereal
            // bars and the barbell bar, which are 2.
            SetLieferantToBestellung(curLieferantenBestellung, "UKL Sportbedarf");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Erdbeer-Smoothie, 0,2 Liter");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Kiwi-Smoothie, 0,2 Liter");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Proteinriegel, Müsli, 4er Pack");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Proteinriegel, Nougat, 4er Pack");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 2, "Müsliriegel, 8x80g");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Fitnesstracker");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Pulsuhr");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 2, "Langhantelstange, 180 cm");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Magnesia, am Stück");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Yogamatte");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 1, "Trampolin");
            AddLieferantenBestellung(curLieferantenBestellung);
            
            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "BE2017121026",
                        Erstellt = new DateTime(2017, 12, 4, 14, 5, 53),
                        Lieferdatum = new DateTime(2017, 12, 5)
                    };
            SetLieferantToBestellung(curLieferantenBestellung, "Beyer Wintersport");
            // The wax ordered here is the only article that sets IsTeilbar in InitializeArtikel.
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 100, "Skiwachs");
            AddLieferantenBestellung(curLieferantenBestellung);

            // From here on, BestellNr values are plain digit strings instead of the BE-prefixed
            // form. InitializeEinlagerungen refers to this order by the string "5662".
            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "5662",
                        Erstellt = new DateTime(2017, 11, 27, 14, 5, 53),
                        Lieferdatum = new DateTime(2017, 12, 4)
                    };
            SetLieferantToBestellung(curLieferantenBestellung, "Joola Tischtennis GmbH & Co. KG");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 20, "Joola Falcon Medium Tischtennisschläger Griff Anatomisch");
            AddLieferantenBestellung(curLieferantenBestellung);

            // This order's Erstellt and Lieferdatum fall a year before the BE orders, and its
            // single article is the one that gets three Gebinde entries in InitializeArtikel.
            curLieferantenBestellung =
                new LieferantenBestellungForFake
                {
                    BestellNr = "4517",
                    Erstellt = new DateTime(2016, 12, 14, 14, 5, 53),
                    Lieferdatum = new DateTime(2016, 12, 21)
                };
            SetLieferantToBestellung(curLieferantenBestellung, "ZNZ znzelectronics.cz");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 33, "Porsche Design The Essence Eau de Toilette 80 ml");
            AddLieferantenBestellung(curLieferantenBestellung);

            curLieferantenBestellung =
                new LieferantenBestellungForFake
                {
                    BestellNr = "4516",
                    Erstellt = new DateTime(2017, 11, 21, 14, 5, 53),
                    Lieferdatum = new DateTime(2017, 11, 26)
                };
            // The supplier matched by this name has empty Plz and Ort in InitializeLieferanten.
            // The order's two articles include the milk, which is both MHD-tracked and has a
            // Gebinde.
            SetLieferantToBestellung(curLieferantenBestellung, "Milch Heinrich");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 10, "Milch 1l");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 3, "Milchkännchen");
            AddLieferantenBestellung(curLieferantenBestellung);

            // IsExternalWarehouse is set only on this order; every other order leaves it at its
            // default value.
            curLieferantenBestellung =
                new LieferantenBestellungForFake
                    {
                        BestellNr = "6654",
                        Erstellt = new DateTime(2019, 1, 27, 16, 34, 26),
                        Lieferdatum = new DateTime(2019, 2, 1),
                        IsExternalWarehouse = true
                    };
            // Same supplier as BE2017111031, with four of its articles in larger quantities (5,
            // 20, 3, 3).
            SetLieferantToBestellung(curLieferantenBestellung, "UKL Sportbedarf");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 5, "Erdbeer-Smoothie, 0,2 Liter");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 20, "Müsliriegel, 8x80g");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 3, "Fitnesstracker");
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 3, "Pulsuhr");
            AddLieferantenBestellung(curLieferantenBestellung);

            curLieferantenBestellung =
                new LieferantenBestellungForFake
                {
                    BestellNr = "3565",
                    Erstellt = new DateTime(2020, 7, 28, 14, 3, 39),
                    Lieferdatum = new DateTime(2020, 7, 29)
                };
            SetLieferantToBestellung(curLieferantenBestellung, "UKL Sportbedarf");
            // Geschenkpapier is a Teilmengen article defined with
            // CreateArtikelSubsetPositionDefinition, so this order covers that kind of article.
            AddArtikelToLieferantenBestellung(curLieferantenBestellung, 10, "Geschenkpapier");
            AddLieferantenBestellung(curLieferantenBestellung);
        }

        /// <summary>
        /// Defines the storage areas: one replenishment area, four picking zones and one standard
        /// production area. Each is added through AddLagerBereich, identified by its Kuerzel and
        /// typed by WarenLagerBereichTyp.
        /// </summary>
        protected virtual void InitializeLagerBereiche()
        {
            // A new list replaces any earlier areas before the six are added.
            WarenLagerBereiche = new List<WarenLagerBereichForFake>();
            // This is the only area of type Nachschubbereich.
            AddLagerBereich(new WarenLagerBereichForFake
                {
                    Kuerzel = "Nachschub",
                    Typ = WarenLagerBereichTyp.Nachschubbereich
                });
            // The next four areas all have type Kommissionierbereich and differ only in their
            // Kuerzel.
            AddLagerBereich(new WarenLagerBereichForFake
                               {
                                   Kuerzel = "Zone 0",
                                   Typ = WarenLagerBereichTyp.Kommissionierbereich
                               });
            AddLagerBereich(new WarenLagerBereichForFake
                               {
                                   Kuerzel = "Zone 10",
                                   Typ = WarenLagerBereichTyp.Kommissionierbereich
                               });
            AddLagerBereich(new WarenLagerBereichForFake
                               {
                                   Kuerzel = "Zone 20",
                                   Typ = WarenLagerBereichTyp.Kommissionierbereich
                               });
            AddLagerBereich(new WarenLagerBereichForFake
                               {
                                   Kuerzel = "Zone A-E",
                                   Typ = WarenLagerBereichTyp.Kommissionierbereich
                               });
            // This is the only area of type Standard.
            AddLagerBereich(new WarenLagerBereichForFake
                               {
                                   Kuerzel = "Produktionsbereich",
                                   Typ = WarenLagerBereichTyp.Standard
                               });
        }

        /// <summary>
        /// Creates stock-ins against orders from InitializeLieferantenBestellungen and carries each
        /// one out at once. Every CreateEinlagerung call names an order by its BestellNr, then an
        /// identifier string, an article name, an integer and a number. The orders used are
        /// BE2017111023, BE2017111024 and 5662, so those BestellNr strings must stay the same in
        /// both methods.
        /// </summary>
        protected virtual void InitializeEinlagerungen()
        {
            // Resetting the list means only the four stock-ins below exist after this call.
            Einlagerungen = new List<EinlagerungForFake>();

            // Erfolgreiche Einlagerung 1/2
            var einlagerung = CreateEinlagerung("BE2017111023", "8", "Crosstrainer", 2, 254);
            // PerformEinlagerung runs right after each CreateEinlagerung, and the same variable is
            // then reused for the next stock-in.
            PerformEinlagerung(einlagerung);
            // Erfolgreiche Einlagerung 2/2
            einlagerung = CreateEinlagerung("BE2017111023", "1", "Laufband", 5, 186.42M);
            // Laufband is the only article that sets IsSeriennummerverfolgung. This is also the
            // only call whose last argument has a fractional part, written as the decimal literal
            // 186.42M.
            PerformEinlagerung(einlagerung);
            // Erfolgreiche Einlagerung 1/1
            einlagerung = CreateEinlagerung("BE2017111024", "10", "Crosstrainer", 1, 254);
            // This stock-in targets BE2017111024, the order whose Crosstrainer line is tied to a
            // LieferAvis package.
            PerformEinlagerung(einlagerung);
            // This stock-in has no label comment. It books the single article of order 5662
            // against that order's only line.
            einlagerung = CreateEinlagerung("5662", "1", "Joola Falcon Medium Tischtennisschläger Griff Anatomisch", 1, 10);
            PerformEinlagerung(einlagerung);
        }

        /// <summary>
        /// Registers the suppliers whose Firma strings the orders use to attach a supplier. Each
        /// supplier gets a LieferantNr, Firma, Plz, Ort and Land through AddLieferant.
        /// </summary>
        protected virtual void InitializeLieferanten()
        {
            // A new list replaces any suppliers from an earlier call.
            Lieferanten = new List<Lieferant>();
            //Lieferant mit Name, Plz, Ort und Land
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201604059",
                                 Firma = "Kramer Sportbedarf",
                                 Plz = "41747",
                                 Ort = "Viersen",
                                 Land = "Deutschland"
                             });
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201604064",
                                 Firma = "Fitness und Ernährung", 
                                 Plz = "44577",
                                 Ort = "Castrop-Rauxel",
                                 Land = "Deutschland"
                             });
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201604068",
                                 Firma = "UKL Sportbedarf",
                                 Plz = "58511",
                                 Ort = "Lüdenscheid",
                                 Land = "Deutschland"
                             });
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201604053",
                                 Firma = "Beyer Wintersport",
                                 Plz = "42551",
                                 Ort = "Velbert",
                                 Land = "Deutschland"
                             });
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201500001",
                                 Firma = "Joola Tischtennis GmbH & Co. KG",
                                 Plz = "76833",
                                 Ort = "Siebeldingen",
                                 Land = "Deutschland"
                             });
            // This supplier leaves Plz and Ort empty and writes Land as the code "CZ", while the
            // others spell out "Deutschland". Code that compares or shows Land meets both forms.
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201500002",
                                 Firma = "ZNZ znzelectronics.cz",
                                 Plz = string.Empty,
                                 Ort = string.Empty,
                                 Land = "CZ"
                             });
            // This supplier also has empty Plz and Ort, but a written-out Land.
            AddLieferant(new Lieferant
                             {
                                 LieferantNr = "201500003",
                                 Firma = "Milch Heinrich",
                                 Plz = string.Empty,
                                 Ort = string.Empty,
                                 Land = "Deutschland"
                             });
        }

        /// <summary>
        /// Builds the article catalogue and the Gebinde list for it. Every article gets the first
        /// entry of ZustandList as its ZustandId. Differences between articles come from flags such
        /// as IsLagerArtikel, IsSeriennummerverfolgung, IsMhdArtikel, IsChargeArtikel, IsTeilbar
        /// and IsTeilmengenArtikel, and from deliberately overlapping Nummer and Barcode values.
        /// Gebinde entries are created by looking up an article that was just added, so they have
        /// to follow that article's AddArtikel call.
        /// </summary>
        protected virtual void InitializeArtikel()
        {
            // Artikel und Gebinde erstellen
            ArtikelList = new List<ArtikelForFake>();
            // Both lists are replaced together, so no Gebinde from an earlier call can point at an
            // article that is no longer in the list.
            GebindeList = new List<GebindeForFake>();

            // Enumerable.First throws InvalidOperationException on an empty sequence, so
            // ZustandList must be filled before this method runs. The element it returns is shared
            // by every article below.
            var defaultAvailableZustand = ZustandList.First();
            // IsLagerArtikel is set only on this article and the Laufband.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Crosstrainer",
                    Nummer = "01-02-08",
                    Barcode = "1234567061278",
                    IsLagerArtikel = true,
                    ZustandId = defaultAvailableZustand
                });
            // This is the only article with IsSeriennummerverfolgung, which makes it the one to
            // test serial-number handling with.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Laufband",
                    Nummer = "AR201604113-SN-VK",
                    Barcode = "1234567001050",
                    IsLagerArtikel = true,
                    IsSeriennummerverfolgung = true,
                    ZustandId = defaultAvailableZustand
                });
            // This article sets both IsMhdArtikel and IsChargeArtikel. Orders BE2017111021 and
            // BE2017111030 refer to it by this exact Name.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Isotonischer Drink, 0,5-Liter-Flasche",
                    Nummer = "AR2016047-MHD-VAR",
                    Barcode = "1234567061365",
                    IsMhdArtikel = true,
                    IsChargeArtikel = true,
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Kinder-Jogginghose, 128",
                    Nummer = "AR20160420-003",
                    Barcode = "123456705119",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Erdbeer-Smoothie, 0,2 Liter",
                    Nummer = "AR20160462-MHD",
                    Barcode = "123456703591",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Kiwi-Smoothie, 0,2 Liter",
                    Nummer = "AR201604622-MHD-ATT",
                    Barcode = "123456703546",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Proteinriegel, Müsli, 4er Pack",
                    Nummer = "AR20160463-MHD",
                    Barcode = "1234567035329",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Proteinriegel, Nougat, 4er Pack",
                    Nummer = "AR20160464-MHD",
                    Barcode = "1234567035284",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Müsliriegel, 8x80g",
                    Nummer = "AR20160465-MHD",
                    Barcode = "123456703519",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Fitnesstracker",
                    Nummer = "01-02-09",
                    Barcode = "123456703306",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Pulsuhr",
                    Nummer = "AR201604681-UVP",
                    Barcode = "123456703290",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Langhantelstange, 180 cm",
                    Nummer = "AR2016045-XS",
                    Barcode = "123456706154",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Magnesia, am Stück",
                    Nummer = "AR2016049-TB-IV",
                    Barcode = "123456706118",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Yogamatte",
                    Nummer = "AR201604111",
                    Barcode = "AR201604112-VGS",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Trampolin",
                    Nummer = "AR201604112-VGS",
                    Barcode = "123456700114",
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Fahrradhandschuhe",
                    Nummer = "AR20160471-MB",
                    Barcode = "123456703041",
                    ZustandId = defaultAvailableZustand
                });
            // IsTeilbar is set only here; order BE2017121026 orders 100 of this article.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Skiwachs",
                    Nummer = "AR201604861-TB",
                    Barcode = "123456701681",
                    IsTeilbar = true,
                    ZustandId = defaultAvailableZustand
                });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Joola Falcon Medium Tischtennisschläger Griff Anatomisch",
                    Nummer = "JO61386",
                    Barcode = "40025606138636",
                    ZustandId = defaultAvailableZustand
                });
            // Both Name and Nummer of this article are unusually long strings, which exercises how
            // long article texts are shown.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Alco-Albert 4302-11 Buchstützen aus Metall, 125 x 140 x 140 mm, 1 Paar, schwarz",
                    Nummer = "mindestens-32-zeichen-anzeigen-x-der-rest-ist-optional",
                    Barcode = "4549526850462",
                    ZustandId = defaultAvailableZustand
                });
            // This is the only article that sets Faktor explicitly, to 1M. The three Gebinde added
            // after it use it as their EinzelArtikel.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Porsche Design The Essence Eau de Toilette 80 ml",
                    Nummer = "AN3159",
                    Barcode = "3351500800001",
                    Faktor = 1M,
                    ZustandId = defaultAvailableZustand
                });
            // The lookup by barcode relies on AddArtikel having placed the article just added into
            // ArtikelList. First throws InvalidOperationException if no entry matches.
            var artikel = ArtikelList.First(a => a.Barcode == "3351500800001");
            // All three Gebinde share this EinzelArtikel. Each barcode is the article barcode plus
            // an underscore and the Faktor, for example Faktor 5 gives "3351500800001_5".
            GebindeList.Add(new GebindeForFake { Faktor = 3, EinzelArtikel = artikel, Barcode = "3351500800001_3" });
            GebindeList.Add(new GebindeForFake { Faktor = 5, EinzelArtikel = artikel, Barcode = "3351500800001_5" });
            GebindeList.Add(new GebindeForFake { Faktor = 10, EinzelArtikel = artikel, Barcode = "3351500800001_10" });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Milch 1l",
                    Nummer = "MI0001-MHD",
                    Barcode = "123456707136",
                    IsMhdArtikel = true,
                    ZustandId = defaultAvailableZustand
                });
            // The same lookup pattern, now for the milk article added just before. It is found by
            // barcode "123456707136".
            artikel = ArtikelList.First(a => a.Barcode == "123456707136");
            // The Gebinde barcode is the article barcode followed by "06", the Faktor 6 written
            // with two digits.
            GebindeList.Add(new GebindeForFake { Faktor = 6, EinzelArtikel = artikel, Barcode = "12345670713606" });
            AddArtikel(new ArtikelForFake
                {
                    Name = "Milchkännchen",
                    Nummer = "MI0002",
                    Barcode = "123456707137",
                    ZustandId = defaultAvailableZustand
                });

            #region Energy Cake

            // The six bar articles in this region form two rows of the same tracking pattern: MHD
            // only, batch only, then both MHD and batch.
            AddArtikel(new ArtikelForFake
            {
                Name = "Energy Cake Riegel 24x125g Mandel",
                Nummer = "01039922-0001",
                Barcode = "42601449293247",
                IsMhdArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch",
                Nummer = "AS5130",
                Barcode = "42500313513053",
                IsChargeArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "Weider 52% Protein Bar 24x50g Milchschokolade",
                Nummer = "30637",
                Barcode = "40447829069032",
                IsMhdArtikel = true,
                IsChargeArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "Energy Cake Riegel 24x125g Kokos",
                Nummer = "01039922-00010",
                Barcode = "42601449293220",
                IsMhdArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "All Stars Hy-Pro Deluxe Bar 24x100g Kokos",
                Nummer = "AS51300",
                Barcode = "42500313513050",
                IsChargeArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "Weider 52% Protein Bar 24x50g Kokos",
                Nummer = "306307",
                Barcode = "40447829069030",
                IsMhdArtikel = true,
                IsChargeArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            #endregion

            #region Perfume
            
            // The two perfume articles set no tracking flags.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Lacoste L.12.12. White Eau de Toilette 50 ml",
                    Nummer = "AN10220",
                    Barcode = "737052895956",
                    ZustandId = defaultAvailableZustand
                });
            
            AddArtikel(new ArtikelForFake
                {
                    Name = "Lacoste pour Femme SET - EDP 50 ml + DG 50 ml + BC 50 ml",
                    Nummer = "AN2113",
                    Barcode = "737052532592",
                    ZustandId = defaultAvailableZustand
                });
            #endregion

            #region neue Maschinenstati testen

            // None of the articles from here on, and not the gloves above, appear in any order in
            // InitializeLieferantenBestellungen.
            AddArtikel(new ArtikelForFake
                {
                    Name = "BMX-Rad",
                    Nummer = "AR20160446-UVP",
                    Barcode = "0123456703926",
                    ZustandId = defaultAvailableZustand
                });

            AddArtikel(new ArtikelForFake
                {
                    Name = "Box-Trainingsset",
                    Nummer = "AR201604103",
                    Barcode = "123456700531",
                    ZustandId = defaultAvailableZustand
                });

            #endregion

            #region Energie-Riegel von RFID

            // Its barcode differs from "Trinkflasche XL" below in a single digit, and both share
            // the Nummer prefix 01039922.
            AddArtikel(new ArtikelForFake
            {
                Name = "Energy Cake Riegel 24x125g Schnitzel",
                Nummer = "01039922-00011",
                Barcode = "4260144929323",
                IsMhdArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "Trinkflasche XL",
                Nummer = "01039922-00012",
                Barcode = "4260145929324",
                ZustandId = defaultAvailableZustand
            });

            #endregion

            #region gleiche Artikel-Nummern und Barcodes

            // In this region, each odd-numbered article's Barcode equals the next article's Nummer
            // and the other way round. For example, 987654-2 is the Barcode of article 1 and the
            // Nummer of article 2, so a search that checks both fields finds two articles.
            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 1",
                Nummer = "987654-1",
                Barcode = "987654-2",
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 2",
                Nummer = "987654-2",
                Barcode = "987654-1",
                ZustandId = defaultAvailableZustand
            });

            // This pair crosses identifiers in the same way, but the first article here is
            // MHD-tracked, so the two matches also differ in tracking.
            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 3 (MHD)",
                Nummer = "987654-3",
                Barcode = "987654-4",
                IsMhdArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 4",
                Nummer = "987654-4",
                Barcode = "987654-3",
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 5 (MHD)",
                Nummer = "987654-5",
                Barcode = "987654-6",
                IsMhdArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 6",
                Nummer = "987654-6",
                Barcode = "987654-5",
                ZustandId = defaultAvailableZustand
            });

            // This Barcode, 987654-6, is also the Barcode of article 5 and the Nummer of article
            // 6. One scan value can therefore match three articles, one of which is batch-tracked.
            AddArtikel(new ArtikelForFake
            {
                Name = "gleiche Artikelkennung 7 (Charge)",
                Nummer = "987654-7",
                Barcode = "987654-6",
                IsChargeArtikel = true,
                ZustandId = defaultAvailableZustand
            });

            #endregion

            #region Artikel für 1D Scan

            // Barcode is an empty string, so the Nummer is the only non-empty identifier this
            // article carries. Its Name extends the Name of the MHD and batch drink above.
            AddArtikel(new ArtikelForFake
                {
                    Name = "Isotonischer Drink, 0,5-Liter-Flasche Original",
                    Nummer = "01-02-04",
                    Barcode = string.Empty,
                    IsMhdArtikel = true,
                    IsChargeArtikel = true,
                    ZustandId = defaultAvailableZustand
                });
            #endregion

            #region Teilmengen-Artikel für 2D Scan (GS1-128)

            // FL is passed in every tuple below, so changing it changes both Teilmengen articles
            // at once.
            var FL = 5; // Flaeche
            var FLI = 20; // FlaecheMaxWert

            // The third element of both tuples is null here. Pappe passes FLI in that place, and
            // that is the only difference between the two definitions.
            AddArtikel(new ArtikelForFake
            {
                Name = "Geschenkpapier",
                Nummer = "AR202008117",
                Barcode = "0123456707029",
                IsTeilmengenArtikel = true,
                ZustandId = defaultAvailableZustand,
                ArtikelSubsetPositionDefinition = CreateArtikelSubsetPositionDefinition("Fläche", (25, FL, null), (25, FL, null))
            });

            // Same definition as Geschenkpapier, except that each tuple's third element is FLI
            // (20) instead of null.
            AddArtikel(new ArtikelForFake
            {
                Name = "Pappe",
                Nummer = "AR202008118",
                Barcode = "0123456707030",
                IsTeilmengenArtikel = true,
                ZustandId = defaultAvailableZustand,
                ArtikelSubsetPositionDefinition = CreateArtikelSubsetPositionDefinition("Fläche", (25, FL, FLI), (25, FL, FLI))
            });

            #endregion
        }
    }
}
