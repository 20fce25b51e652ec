/*
 * Seeds the local data provider's in-memory fake warehouse with pick carts and their numbered
 * boxes, inventories, picklist templates, picklists built from templates and orders, storage
 * places grouped into zones, and workbenches. Keys for storage places, orders and picklists come
 * from running counters shared across the partial class, each pre-incremented, so every new object
 * gets the counter's next value. Several steps look up data by name with First, which throws if
 * nothing matches. Picklists therefore need their templates and the referenced orders in place
 * first. The inventory place names also match storage place names generated in Zone 10.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Builds the default pick cart, a box place holding ten boxes and two named carts; every
        /// box takes the next _latestLagerplatzId, so keys run consecutively in creation order.
        /// </summary>
        protected virtual void InitializeKommissionierwagen()
        {
            _defaultPickwagen = new WarenLagerPlatzForFake { Key = ++_latestLagerplatzId, Name = "DefaultPickwagen" };

            BoxenPlatz = new WarenLagerPlatzForFake { Key = ++_latestLagerplatzId, Name = "DefaultBoxenPlatz" };

            // Adds ten boxes named "101" to "110" to BoxenPlatz; their names do not clash with the
            // cart boxes "1" to "15" created below.
            for (int i = 101; i <= 110; i++)
            {
                var boxForFake = new WarenLagerPlatzForFake
                {
                    Key = ++_latestLagerplatzId,
                    Name = $"{i}"
                };
                BoxenPlatz.Boxen.Add(boxForFake);
            }
            Kommissionierwagen = new List<Model.Picklisten.KommissionierwagenForFake>();

            //Roll pickwagen
            var cart = new Model.Picklisten.KommissionierwagenForFake { Name = "RoKo" };
            // The "RoKo" cart gets ten empty boxes named "1" to "10"; no stock is placed on them.
            for (int i = 1; i <= 10; i++)
            {
                var boxForFake = new WarenLagerPlatzForFake
                {
                    Key = ++_latestLagerplatzId,
                    Name = $"{i}"
                };
                cart.AddBox(boxForFake);
            }
            AddKommissionierwagen(cart);

            //Picking vollständig
            var cart1 = new Model.Picklisten.KommissionierwagenForFake { Name = "Pick" };
            // Boxes "11" to "15" each get an entry for ArtikelList[0] before joining the cart, so
            // ArtikelList must already hold at least one article.
            for (int i = 11; i <= 15; i++)
            {
                var boxForFake = new WarenLagerPlatzForFake
                {
                    Key = ++_latestLagerplatzId,
                    Name = $"{i}"
                };
                GetOrCreateArtikelAufWarenLagerPlatz(boxForFake, ArtikelList[0],string.Empty,DateTime.MinValue,default,default);
                cart1.AddBox(boxForFake);
            }
            // With five boxes, ArtikelMenge becomes 5 and ArtikelMengeGepickt is set to the same
            // 5, so the cart's picked count equals its total.
            cart1.ArtikelMenge = cart1.Boxen.Count;
            cart1.ArtikelMengeGepickt = cart1.ArtikelMenge;
            AddKommissionierwagen(cart1);
        }

        /// <summary>
        /// Creates three inventories in different states over places named like the Zone 10 storage
        /// places (for example "10.01.01" is i=10, szwei=1, fach=1 in InitializeLagerplaetze).
        /// </summary>
        protected virtual void InitializeInventuren()
        {
            Inventuren = new List<Model.Inventur.InventurForFake>();

            var inventur = new Model.Inventur.InventurForFake
            {
                AngelegtAm = new DateTime(2018, 4, 20, 13, 18, 10),
                Status = Model.Inventur.InventurStatus.Angelegt
            };

            AddPlatzToInventur(inventur, "10.01.01");
            AddPlatzToInventur(inventur, "10.01.02");
            AddPlatzToInventur(inventur, "10.01.03");
            AddPlatzToInventur(inventur, "10.01.04");
            AddPlatzToInventur(inventur, "10.01.05");
            AddPlatzToInventur(inventur, "10.01.06");

            AddInventur(inventur);

            var inventur2 = new Model.Inventur.InventurForFake
            {
                AngelegtAm = new DateTime(2018, 4, 21, 13, 18, 10),
                Status = Model.Inventur.InventurStatus.Bearbeitung,
                Kommentar = "Eingangsbereich"
            };
            AddPlatzToInventur(inventur2, "11.01.01");
            AddPlatzToInventur(inventur2, "11.01.02");
            AddPlatzToInventur(inventur2, "11.01.03");
            AddPlatzToInventur(inventur2, "11.01.04");
            AddPlatzToInventur(inventur2, "11.01.05");
            AddPlatzToInventur(inventur2, "11.01.06");
            AddPlatzToInventur(inventur2, "11.02.01");
            AddPlatzToInventur(inventur2, "11.02.02");
            AddPlatzToInventur(inventur2, "11.02.03");
            AddPlatzToInventur(inventur2, "11.02.04");
            AddInventur(inventur2);

            var inventur3 = new Model.Inventur.InventurForFake
            {
                AngelegtAm = new DateTime(2018, 6, 13, 13, 18, 10),
                Status = Model.Inventur.InventurStatus.Bearbeitung
            };
            AddPlatzToInventur(inventur3, "12.01.01");
            AddPlatzToInventur(inventur3, "12.01.02");
            AddInventur(inventur3);

            // Index 1 is the second entry of inventur3.Plaetze, which holds the two places
            // "12.01.01" and "12.01.02" if added in call order.
            var platz = inventur3.Plaetze[1];

            // FirstOrDefault returns null when no article has this name, and that null is passed
            // on unchanged.
            var artikelAufPlatz = GetOrCreateArtikelAufWarenLagerPlatz(platz, ArtikelList.FirstOrDefault(a => a.Name == "Kinder-Jogginghose, 128"), string.Empty, DateTime.MinValue, default, default);
            // Records a counted quantity of 2 for this place and logs the entry in the inventory.
            artikelAufPlatz.MengeAktuell = 2;

            inventur3.Log.Add(artikelAufPlatz);
            // Two places with one counted gives one remaining element, matching the single
            // InventurGezaehlt flag set below.
            inventur3.VerbliebeneElemente = 1;
            platz.InventurGezaehlt = true;

        }

        /// <summary>
        /// Creates the picklist templates; names are not unique ("Boxen", "Boxen MHD" and
        /// "Nachschub für Produktion" each occur twice with different template types), so a lookup
        /// by name alone is ambiguous for those.
        /// </summary>
        protected virtual void InitializePicklistenVorlagen()
        {
            PicklistenVorlagen = new List<Model.Picklisten.PicklistenVorlageForFake>();

            var pickListTemplate1 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Zone10-Parfum",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.EazyShipping,
                QuickSlot = 1,
                Color = "#FF6E8E2C"
            };
            // Only some templates are tied to a storage area; the area names must match those
            // passed to AddLagerplatz in InitializeLagerplaetze, such as "Zone 10".
            AddLagerBereichToVorlage(pickListTemplate1, "Zone 10");
            AddPicklistenVorlage(pickListTemplate1);

            var pickListTemplate2 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Zone A-E Fitness",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.EazyShipping,
                QuickSlot = 4,
                Color = "#FF1E7F99"
            };
            AddLagerBereichToVorlage(pickListTemplate2, "Zone A-E");
            AddPicklistenVorlage(pickListTemplate2);

            var pickListTemplate3 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Zone20 - Fitness",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.EazyShipping,
                QuickSlot = 3,
                Color = "#FF086983",
                Kommentar = "Give gas!"
            };
            AddLagerBereichToVorlage(pickListTemplate3, "Zone 20");
            AddPicklistenVorlage(pickListTemplate3);

            var pickListTemplate4 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Boxen",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.RollendeKommisionierung,
                QuickSlot = 10,
                Color = "#FFEE8D3D"
            };
            // This template and the next share the name "Boxen" and differ only in type and
            // QuickSlot (10 versus 11).
            AddPicklistenVorlage(pickListTemplate4);

            var pickListTemplate5 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Boxen",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.VersandBoxen,
                QuickSlot = 11,
                Color = "#FFEE8D3D"
            };
            AddPicklistenVorlage(pickListTemplate5);

            var pickListTemplate7 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Boxen MHD",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.RollendeKommisionierung,
                QuickSlot = 12,
                Color = "#FFE18030"
            };
            AddPicklistenVorlage(pickListTemplate7);

            var pickListTemplate8 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Boxen MHD",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.VersandBoxen,
                QuickSlot = 13,
                Color = "#FFE18030"
            };
            AddPicklistenVorlage(pickListTemplate8);

            var pickListTemplate9 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Alle Zonen - Fitness",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.EazyShipping,
                QuickSlot = 8,
                Color = "#FF003C56",
                MhdMinHaltbar = 0,
                MhdAuchAngelaufen = false
            };
            // Sets MhdMinHaltbar to 0 and MhdAuchAngelaufen to false explicitly; the other
            // templates leave these properties at their defaults.
            AddPicklistenVorlage(pickListTemplate9);

            var pickListTemplate10 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Boxen gleiche Aufträge",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.RollendeKommisionierung,
                QuickSlot = 14,
                Color = "#FFCA6919"
            };
            AddPicklistenVorlage(pickListTemplate10);

            var pickListTemplate11 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Teilmengen",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.EazyShipping,
                Color = "#61C0D6"
            };
            AddLagerBereichToVorlage(pickListTemplate11, "Zone 0");
            AddPicklistenVorlage(pickListTemplate11);

            var pickListTemplate12 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Nachschub für Produktion",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.EazyShipping,
                Kommentar = "Pickliste für alle Produktionsaufträge",
                Color = "#4400FF"
            };
            AddPicklistenVorlage(pickListTemplate12);
            var pickListTemplate13 = new Model.Picklisten.PicklistenVorlageForFake
            {
                Name = "Nachschub für Produktion",
                PicklistenVorlagenTyp = Model.Picklisten.PicklistenVorlageTyp.RollendeKommisionierung,
                Kommentar = "Pickliste für alle Produktionsaufträge",
                Color = "#4400FF"
            };
            AddPicklistenVorlage(pickListTemplate13);

        }

        /// <summary>
        /// Builds picklists from templates by name; each order number must already exist in
        /// Auftraege, otherwise AddBestellungToPickliste throws from First.
        /// </summary>
        protected virtual void InitializePicklisten()
        {
            Picklisten = new List<Model.Picklisten.PicklisteForFake>();

            // A null type is passed where the template name is unique; for "Boxen" the type
            // VersandBoxen selects between the two templates of that name.
            var pickListe = PicklisteFromVorlage("Alle Zonen - Fitness", null);
            pickListe.Prio = 6;
            pickListe.LastChange = new DateTime(2017, 10, 27, 14, 3, 39);
            AddBestellungToPickliste(pickListe, "AU201003241");
            // AddPickliste runs after the orders are added, so ArtikelMenge and AnzahlAuftrage are
            // filled before the key and number are assigned.
            AddPickliste(pickListe);

            var pickListe3 = PicklisteFromVorlage("Zone20 - Fitness", null);
            pickListe3.LastChange = new DateTime(2018, 3, 1, 14, 01, 30);
            AddBestellungToPickliste(pickListe3, "AU201003242");
            AddPickliste(pickListe3);

            var pickListe5 = PicklisteFromVorlage("Boxen", Model.Picklisten.PicklistenVorlageTyp.VersandBoxen);

            pickListe5.LastChange = new DateTime(2018, 1, 1, 12, 0, 30);
            // Three orders go onto one list, so AnzahlAuftrage ends at 3 and ArtikelMenge is the
            // sum of their counted positions.
            AddBestellungToPickliste(pickListe5, "AU201003243");
            AddBestellungToPickliste(pickListe5, "AU201003248");
            AddBestellungToPickliste(pickListe5, "AU2010032481");

            AddPickliste(pickListe5);
            // PickPickliste is called only after AddPickliste; the next line then overwrites
            // whatever ArtikelMengeGepickt holds with 0.
            PickPickliste(pickListe5);
            pickListe5.ArtikelMengeGepickt = 0;

            var pickListe2 = PicklisteFromVorlage("Alle Zonen - Fitness", null);

            pickListe2.LastChange = new DateTime(2018, 2, 2, 14, 10, 59);
            AddBestellungToPickliste(pickListe2, "AU201003244");
            AddPickliste(pickListe2);

            var pickListe6 = PicklisteFromVorlage("Boxen", Model.Picklisten.PicklistenVorlageTyp.VersandBoxen);
            pickListe6.LastChange = new DateTime(2018, 1, 2, 12, 0, 30);
            pickListe6.Kommentar = "Extreme Mengen";
            AddBestellungToPickliste(pickListe6, "AU201003247");
            AddPickliste(pickListe6);
            PickPickliste(pickListe6);
            pickListe6.ArtikelMengeGepickt = 0;

            var pickListe7 = PicklisteFromVorlage("Boxen", Model.Picklisten.PicklistenVorlageTyp.VersandBoxen);
            pickListe7.LastChange = new DateTime(2018, 1, 3, 12, 0, 30);
            pickListe7.Kommentar = "Mit Gebinde";
            AddBestellungToPickliste(pickListe7, "AU201003249");
            AddPickliste(pickListe7);
            PickPickliste(pickListe7);
            pickListe7.ArtikelMengeGepickt = 0;

            var pickListe8 = PicklisteFromVorlage("Alle Zonen - Fitness", null);
            pickListe8.LastChange = new DateTime(2018, 3, 3, 12, 0, 30);
            pickListe8.Kommentar = "Mit Gebinde";
            AddBestellungToPickliste(pickListe8, "AU201003250");
            AddPickliste(pickListe8);

            var pickListe10 = PicklisteFromVorlage("Alle Zonen - Fitness", null);
            pickListe10.LastChange = new DateTime(2019, 2, 5, 16, 28, 13);
            pickListe10.Kommentar = "Menge kleiner 1";
            AddBestellungToPickliste(pickListe10, "AU201003254");
            AddPickliste(pickListe10);

            var pickListe11 = PicklisteFromVorlage("Alle Zonen - Fitness", null);
            pickListe11.LastChange = new DateTime(2019, 12, 5, 10, 15, 7);
            pickListe11.Kommentar = "Sehr große Mengen";
            AddBestellungToPickliste(pickListe11, "AU20191205");
            AddPickliste(pickListe11);
        }

        /// <summary>
        /// Builds all storage places: five special places, 26 numbered places, 570 in Zone A-E (5
        /// letters × 19 × 6), 19 in Zone 0 and 684 each in Zone 10 and Zone 20 (6 × 19 × 6), plus
        /// the production places.
        /// </summary>
        protected virtual void InitializeLagerplaetze()
        {
            Lagerplaetze = new List<Model.WarenLagerPlatz.WarenLagerPlatzForFake>();

            var warenEingang = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "we", Typ = LagerPlatzTyp.Wareneingang };
            AddLagerplatz(warenEingang);
            var warenEingangZwei = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "we2", Typ = LagerPlatzTyp.Wareneingang };
            AddLagerplatz(warenEingangZwei);
            var umlagerungsplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "Umlagerungsplatz", Typ = LagerPlatzTyp.Umlagerungsplatz };
            AddLagerplatz(umlagerungsplatz);
            var umlagerungsplatz2 = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "Karls Umlagerungsplatz", Typ = LagerPlatzTyp.Umlagerungsplatz };
            AddLagerplatz(umlagerungsplatz2);
            var retourenplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "ret", Typ = LagerPlatzTyp.Retourenplatz };
            AddLagerplatz(retourenplatz);

            for (var i = 1; i <= 26; i++)
            {
                // Places "1" to "26" get no area argument; "8" among them is used by
                // SetVorgabePlatz at the end.
                var lagerplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = $"{i}" };
                AddLagerplatz(lagerplatz);
            }

            //Zone A-E
            for (var i = 0x41; i <= 0x45; i++)
            {
                for (var szwei = 1; szwei <= 19; szwei++)
                {
                    // The third name part takes only these six values instead of a continuous
                    // range.
                    foreach (int crosstrainerNummer in new[] { 21, 22, 23, 31, 32, 33 })
                    {
                        // Convert.ToChar turns 0x41 to 0x45 into the letters A to E; for example
                        // i=0x42, szwei=7, crosstrainerNummer=31 gives "B.07.31".
                        var lagerplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = $"{Convert.ToChar(i)}.{szwei:D2}.{crosstrainerNummer:D2}" };
                        // Zone A-E places are the only ones here added with a third argument,
                        // "Nachschub".
                        AddLagerplatz(lagerplatz, "Zone A-E", "Nachschub");
                    }
                }
            }

            //Zone 0
            for (var i = 1; i <= 19; i++)
            {
                // Names have just two parts, "0.01" to "0.19".
                var lagerplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = $"0.{i:D2}" };
                AddLagerplatz(lagerplatz, "Zone 0");
            }

            //Zone10 (10-15)
            for (var i = 10; i <= 15; i++)
            {
                for (var szwei = 1; szwei <= 19; szwei++)
                {
                    for (var shweiFach = 1; shweiFach <= 6; shweiFach++)
                    {
                        // The D2 format pads with zeros, so i=12, szwei=1, shweiFach=2 gives
                        // "12.01.02", one of the places inventur3 uses.
                        var lagerplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = $"{i}.{szwei:D2}.{shweiFach:D2}" };
                        AddLagerplatz(lagerplatz, "Zone 10");
                    }
                }
            }

            //Zone20 (20-25)
            for (var i = 20; i <= 25; i++)
            {
                for (var szwei = 1; szwei <= 19; szwei++)
                {
                    for (var shweiFach = 1; shweiFach <= 6; shweiFach++)
                    {
                        // Same layout as Zone 10 with first parts 20 to 25, so names such as
                        // "20.01.01" never collide with Zone 10 names.
                        var lagerplatz = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = $"{i}.{szwei:D2}.{shweiFach:D2}" };
                        AddLagerplatz(lagerplatz, "Zone 20");
                    }
                }
            }

            // The nested braces only limit variable scope; the steps run top to bottom in plain
            // order.
            Workbenches = new List<WorkbenchForFake>();
            {
                // Workbench keys are set by hand to 1 and 2 and do not come from a counter.
                var productionsTisch1 = new WorkbenchForFake { Key = 1, Name = "AP-01" };
                Workbenches.Add(productionsTisch1);
                {
                    // AP-01 gets two places, AP-01-R then AP-01-L, each registered in
                    // "Produktionsbereich" and attached to the workbench.
                    var inputWarenLagerplatz1 = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "AP-01-R" };
                    AddLagerplatz(inputWarenLagerplatz1, "Produktionsbereich");
                    productionsTisch1.LagerPlaetze.Add(inputWarenLagerplatz1);

                    {
                        var outputWarenLagerplatz1 = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "AP-01-L" };
                        AddLagerplatz(outputWarenLagerplatz1, "Produktionsbereich");
                        productionsTisch1.LagerPlaetze.Add(outputWarenLagerplatz1);

                        {
                            // AP-02 is registered as a storage place but is not attached to any
                            // workbench.
                            var productionsplatz1 = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "AP-02" };
                            AddLagerplatz(productionsplatz1, "Produktionsbereich");

                            {
                                var productionsTisch2 = new WorkbenchForFake { Key = 2, Name = "AP-03" };
                                Workbenches.Add(productionsTisch2);
                                {
                                    var inputWarenLagerplatz2 = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "AP-03-R" };
                                    // Unlike the AP-01 places, the AP-03 places and the
                                    // Befüllplatz are added without an area argument.
                                    AddLagerplatz(inputWarenLagerplatz2);
                                    productionsTisch2.LagerPlaetze.Add(inputWarenLagerplatz2);

                                    {
                                        var outputWarenLagerplatz2 = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "AP-03-L" };
                                        AddLagerplatz(outputWarenLagerplatz2);
                                        productionsTisch2.LagerPlaetze.Add(outputWarenLagerplatz2);

                                        {
                                            var fillingSpot = new Model.WarenLagerPlatz.WarenLagerPlatzForFake { Name = "Befüllplatz" };
                                            AddLagerplatz(fillingSpot);
                                            // Called with place name "8", one of the numbered
                                            // places created earlier, and the text "Crosstrainer".
                                            SetVorgabePlatz("8", "Crosstrainer");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns menge entries, or an empty collection when menge is 0 or negative; Nummer and
        /// OldNummer start out equal.
        /// </summary>
        protected ObservableCollection<Model.Seriennummer.EnteredSeriennummer> CreateSeriennummern(int artikelId, bool isSeriennummerverfolgung, int menge)
        {
            var result = new ObservableCollection<Model.Seriennummer.EnteredSeriennummer>();

            for (var i = 1; i <= menge; i++)
            {
                // With tracking on, numbers run "12345-1", "12345-2" and so on; without it every
                // entry gets the same fixed placeholder string.
                var snr = isSeriennummerverfolgung ? $"12345-{i}" : "#$KEINE$#";
                result.Add(new Model.Seriennummer.EnteredSeriennummer { ArtikelKey = artikelId, Nummer = snr, OldNummer = snr });
            }

            return result;
        }

        /// <summary>
        /// First throws if no article has artikelName; subset values are built only for Teilmengen
        /// articles, otherwise null goes to the overload that takes the article object.
        /// </summary>
        protected Model.Artikel.ArtikelForFake AddArtikelToBestellung(Model.Auftrag.AuftragForFake bestellung, decimal menge, string artikelName, decimal[] subsetValues = null)
        {
            var artikel = ArtikelList.First(a => a.Name == artikelName);
            List<Model.Artikel.ArtikelSubsetValue> subValues = null;
            if (artikel.IsTeilmengenArtikel)
                subValues = CreateSubsetValuesFromValues(artikel, subsetValues).ToList();
            AddArtikelToBestellung(bestellung, menge, artikel, subValues);
            return artikel;
        }

        protected void AddBestellung(Model.Auftrag.AuftragForFake bestellung)
        {
            // The counter is incremented before use, so the first order gets the counter's
            // starting value plus 1.
            _latestBestellungId++;
            bestellung.Key = _latestBestellungId;
            Auftraege.Add(bestellung);
        }

        protected void AddBestellungToPickliste(Model.Picklisten.PicklisteForFake pickliste, string bestellNr)
        {
            var bestellung = Auftraege.First(b => b.AuftragsNr == bestellNr);
            // The null-conditional yields a null box when the picklist has no cart, and that null
            // is passed on for every position.
            var box = pickliste.Kommissionierwagen?.GetBoxForBestellung(bestellung);

            foreach (var lieferPos in bestellung.Positionen)
            {
                //do not add subset pos for pick view
                if (lieferPos.Artikel.IsTeilmengenArtikel && pickliste.PicklistenVorlagenTyp == Model.Picklisten.PicklistenVorlageTyp.RollendeKommisionierung)
                {
                    continue;
                }
                AddBestellPositionToPickliste(pickliste, bestellung, lieferPos, box);
                // Quantities add up per position: positions of 2 and 3 raise ArtikelMenge by 5,
                // and the cart's ArtikelMenge by the same 5 when a cart exists.
                pickliste.ArtikelMenge += lieferPos.Menge;
                if (pickliste.Kommissionierwagen != null)
                {
                    pickliste.Kommissionierwagen.ArtikelMenge += lieferPos.Menge;
                }
            }
            // Counts the order once, even when every position was skipped.
            pickliste.AnzahlAuftrage++;
        }

        /// <summary>
        /// Assigns the next picklist key and uses its string form as the picklist number, so key 3
        /// gives PicklisteNr "3".
        /// </summary>
        protected void AddPickliste(Model.Picklisten.PicklisteForFake pickliste)
        {
            _latestPicklisteId++;
            pickliste.Key = _latestPicklisteId;
            pickliste.PicklisteNr = pickliste.Key.ToString();
            Picklisten.Add(pickliste);
        }
    }
}
