/*
 * Fills the local provider with sample orders and the stock that goes with them. Auftraege is set
 * to a new list. Each order is then built as an AuftragForFake, gets its lines through
 * AddArtikelToBestellung, usually gets stock for the returned article through PerformPlusbuchung,
 * and is registered with AddBestellung. A line is added either by article name or by passing back
 * an article object from an earlier call, so several orders can share one article. Near the end,
 * the method records returns on one order, places a returned unit on the location named "ret" when
 * that location exists, and books stock for two orders flagged IsProduktionsAuftrag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Template local data provider.
    /// </summary>
    public partial class DataProvider : IDataProvider
    {
        /// <summary>
        /// Builds the whole sample set in one pass, and because it is virtual a derived provider
        /// can replace it. It needs ReturnReasonList to hold "Keine Angabe". When a "ret" location
        /// exists, it also needs ZustandList to hold "Neu" and ReturnReasonList to hold "falsch
        /// geliefert", because First throws InvalidOperationException when no entry matches.
        /// </summary>
        protected virtual void InitializeBestellungen()
        {
            // Assigning a new list drops whatever Auftraege held before.
            Auftraege = new List<AuftragForFake>();

            // Neither line of this order is followed by a PerformPlusbuchung call, so this order
            // books no stock here.
            var auftrag = new AuftragForFake { AuftragsNr = "AU201003241" };
            AddArtikelToBestellung(auftrag, 1, "Laufband");
            AddArtikelToBestellung(auftrag, 2, "Crosstrainer");
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003242" };
            // AddArtikelToBestellung returns an article object, and the next booking passes that
            // same object so the stock and the order line refer to one article.
            var artikel = AddArtikelToBestellung(auftrag, 1, "Joola Falcon Medium Tischtennisschläger Griff Anatomisch");
            PerformPlusbuchung("20.01.01", artikel, 1);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003243" };
            // Each line here is booked with exactly its ordered quantity, each at its own
            // location: 1 at "15", 2 at "16" and 1 at "17".
            artikel = AddArtikelToBestellung(auftrag, 1, "Proteinriegel, Müsli, 4er Pack");
            PerformPlusbuchung("15", artikel, 1);
            artikel = AddArtikelToBestellung(auftrag, 2, "Proteinriegel, Nougat, 4er Pack");
            PerformPlusbuchung("16", artikel, 2);
            artikel = AddArtikelToBestellung(auftrag, 1, "Müsliriegel, 8x80g");
            PerformPlusbuchung("17", artikel, 1);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003244" };
            artikel = AddArtikelToBestellung(auftrag, 2, "Energy Cake Riegel 24x125g Mandel");
            // Ordered 2 but booked 3 across two bookings of 2 and 1 with different dates, so the
            // stock for this article is split by date.
            PerformPlusbuchung("15", artikel, 2, null, NextYear);
            PerformPlusbuchung("15", artikel, 1, null, NextYearAndOneDay);
            artikel = AddArtikelToBestellung(auftrag, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
            // Two bookings of 1 that differ only in the string argument, against an order of 1.
            PerformPlusbuchung("15", artikel, 1, "4711");
            PerformPlusbuchung("15", artikel, 1, "4712");
            artikel = AddArtikelToBestellung(auftrag, 1, "Weider 52% Protein Bar 24x50g Milchschokolade");
            // Four bookings, combining two strings with two dates, each add 1: that gives 4 in
            // stock against 1 ordered.
            PerformPlusbuchung("15", artikel, 1, "5048", NextYear);
            PerformPlusbuchung("15", artikel, 1, "5048", NextYearAndOneDay);
            PerformPlusbuchung("15", artikel, 1, "5053", NextYear);
            PerformPlusbuchung("15", artikel, 1, "5053", NextYearAndOneDay);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003245" };
            artikel = AddArtikelToBestellung(auftrag, 2, "Lacoste L.12.12. White Eau de Toilette 50 ml");
            // Stock of 100 is booked against an order of 2.
            PerformPlusbuchung("10.01.02", artikel, 100);
            artikel = AddArtikelToBestellung(auftrag, 1, "Lacoste pour Femme SET - EDP 50 ml + DG 50 ml + BC 50 ml");
            PerformPlusbuchung("10.01.02", artikel, 100);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003246" };
            artikel = AddArtikelToBestellung(auftrag, 1, "Proteinriegel, Müsli, 4er Pack");
            PerformPlusbuchung("15", artikel, 1);
            artikel = AddArtikelToBestellung(auftrag, 3, "Proteinriegel, Nougat, 4er Pack");
            PerformPlusbuchung("16", artikel, 3);
            artikel = AddArtikelToBestellung(auftrag, 1, "Müsliriegel, 8x80g");
            PerformPlusbuchung("17", artikel, 1);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003247" };
            artikel = AddArtikelToBestellung(auftrag, 10, "Proteinriegel, Müsli, 4er Pack");
            PerformPlusbuchung("15", artikel, 10);
            artikel = AddArtikelToBestellung(auftrag, 100, "Proteinriegel, Nougat, 4er Pack");
            PerformPlusbuchung("16", artikel, 100);
            artikel = AddArtikelToBestellung(auftrag, 1000, "Müsliriegel, 8x80g");
            PerformPlusbuchung("17", artikel, 1000);
            // Quantities are decimal, so a fractional value such as 1000.0001 is passed to both
            // the order line and the booking.
            artikel = AddArtikelToBestellung(auftrag, 1000.0001m, "Skiwachs");
            PerformPlusbuchung("17", artikel, 1000.0001m);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003248" };
            artikel = AddArtikelToBestellung(auftrag, 2, "Energy Cake Riegel 24x125g Kokos");
            // Ordered 2 against two bookings of 1 on different dates, so neither booking alone
            // reaches the ordered quantity.
            PerformPlusbuchung("15", artikel, 1, null, NextYear);
            PerformPlusbuchung("15", artikel, 1, null, NextYearAndOneDay);
            artikel = AddArtikelToBestellung(auftrag, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Kokos");
            PerformPlusbuchung("15", artikel, 1, "4711");
            // Ordered 4, matched exactly by four bookings of 1 across two strings and two dates.
            artikel = AddArtikelToBestellung(auftrag, 4, "Weider 52% Protein Bar 24x50g Kokos");
            PerformPlusbuchung("15", artikel, 1, "5048", NextYear);
            PerformPlusbuchung("15", artikel, 1, "5048", NextYearAndOneDay);
            PerformPlusbuchung("15", artikel, 1, "5053", NextYear);
            PerformPlusbuchung("15", artikel, 1, "5053", NextYearAndOneDay);
            // This article gets a second booking of 1 with the same date in order AU2010032481
            // below.
            artikel = AddArtikelToBestellung(auftrag, 1, "Energy Cake Riegel 24x125g Schnitzel");
            PerformPlusbuchung("15", artikel, 1, null, NextYear);
            AddBestellung(auftrag);

            // This order number has one digit more than its neighbours, and both of its articles
            // also appear in AU201003248 above.
            auftrag = new AuftragForFake { AuftragsNr = "AU2010032481" };
            artikel = AddArtikelToBestellung(auftrag, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Kokos");
            PerformPlusbuchung("15", artikel, 1, "4712");
            artikel = AddArtikelToBestellung(auftrag, 1, "Energy Cake Riegel 24x125g Schnitzel");
            PerformPlusbuchung("15", artikel, 1, null, NextYear);
            AddBestellung(auftrag);

            // This order and the next each ask for 3 of the same article name, and each is
            // followed by its own booking of 3 at "16".
            auftrag = new AuftragForFake { AuftragsNr = "AU201003249" };
            artikel = AddArtikelToBestellung(auftrag, 3, "Porsche Design The Essence Eau de Toilette 80 ml");
            PerformPlusbuchung("16", artikel, 3);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003250" };
            artikel = AddArtikelToBestellung(auftrag, 3, "Porsche Design The Essence Eau de Toilette 80 ml");
            PerformPlusbuchung("16", artikel, 3);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003251" };
            artikel = AddArtikelToBestellung(auftrag, 1, "Erdbeer-Smoothie, 0,2 Liter");
            PerformPlusbuchung("15", artikel, 1);
            artikel = AddArtikelToBestellung(auftrag, 1, "Kiwi-Smoothie, 0,2 Liter");
            PerformPlusbuchung("16", artikel, 1);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003252" };
            artikel = AddArtikelToBestellung(auftrag, 1, "Energy Cake Riegel 24x125g Mandel");
            PerformPlusbuchung("15", artikel, 1, null, NextYear);
            artikel = AddArtikelToBestellung(auftrag, 3, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
            PerformPlusbuchung("15", artikel, 3, "6485");
            PerformPlusbuchung("15", artikel, 2, "5638");
            artikel = AddArtikelToBestellung(auftrag, 1, "Weider 52% Protein Bar 24x50g Milchschokolade");
            PerformPlusbuchung("15", artikel, 1, "4568", NextYear);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003253" };
            artikel = AddArtikelToBestellung(auftrag, 1, "Kinder-Jogginghose, 128");
            // Several lines in this order book more than is ordered: 3 for 1, 5 for 3 and 5.7 for
            // 2.5.
            PerformPlusbuchung("A.01.22", artikel, 3);
            artikel = AddArtikelToBestellung(auftrag, 3, "Erdbeer-Smoothie, 0,2 Liter");
            PerformPlusbuchung("A.01.22", artikel, 5);
            artikel = AddArtikelToBestellung(auftrag, 2.5m, "Skiwachs");
            PerformPlusbuchung("A.01.23", artikel, 5.7m);
            artikel = AddArtikelToBestellung(auftrag, 1, "Milch 1l");
            PerformPlusbuchung("A.02.22", artikel, 2, null, CurrentDateProvider.Today);
            artikel = AddArtikelToBestellung(auftrag, 2, "Energy Cake Riegel 24x125g Mandel");
            // Three bookings of 1 dated today, in two months and in two days, against an order of
            // 2; they are made in that order, not sorted by date.
            PerformPlusbuchung("A.02.22", artikel, 1, null, CurrentDateProvider.Today);
            PerformPlusbuchung("A.02.22", artikel, 1, null, CurrentDateProvider.Today.AddMonths(2));
            PerformPlusbuchung("A.02.22", artikel, 1, null, CurrentDateProvider.Today.AddDays(2));
            artikel = AddArtikelToBestellung(auftrag, 1, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
            PerformPlusbuchung("A.02.22", artikel, 1, "12345");
            artikel = AddArtikelToBestellung(auftrag, 1, "Isotonischer Drink, 0,5-Liter-Flasche");
            // Ordered 1, against 2 dated today under one string and 1 dated tomorrow under
            // another.
            PerformPlusbuchung("A.02.22", artikel, 2, "55655", CurrentDateProvider.Today);
            PerformPlusbuchung("A.02.22", artikel, 1, "66566", CurrentDateProvider.Today.AddDays(1));
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003254" };
            // Ordered 0.3 against a booking of 1, a fractional line below one unit.
            artikel = AddArtikelToBestellung(auftrag, 0.3m, "Skiwachs");
            PerformPlusbuchung("15", artikel, 1);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU201003255" };
            // Five orders are built side by side so that they can share article objects.
            var auftrag001 = new AuftragForFake { AuftragsNr = "AU201003256" };
            var auftrag002 = new AuftragForFake { AuftragsNr = "AU201003257" };
            var auftrag003 = new AuftragForFake { AuftragsNr = "AU201003258" };
            var auftrag004 = new AuftragForFake { AuftragsNr = "AU201003259" };

            // The article returned for the first order is passed to the other four through the
            // overload that takes an object instead of a name. That puts 2 + 1 + 1 + 1 + 1 = 6 on
            // order against the 10 booked below.
            var teilware = AddArtikelToBestellung(auftrag, 2, "Weider 52% Protein Bar 24x50g Kokos");
            AddArtikelToBestellung(auftrag001, 1, teilware);
            AddArtikelToBestellung(auftrag002, 1, teilware);
            AddArtikelToBestellung(auftrag003, 1, teilware);
            AddArtikelToBestellung(auftrag004, 1, teilware);
            // The booking comes after all five lines exist, and its 10 units cover their total of
            // 6.
            PerformPlusbuchung("21", teilware, 10, "12345", CurrentDateProvider.Today);

            // The returned article is not kept, and nothing is booked for it in this block.
            AddArtikelToBestellung(auftrag, 1, "Müsliriegel, 8x80g");
            // This article is shared in the same way, giving 1 + 4 × 1 = 5 ordered, with no
            // booking in this block.
            teilware = AddArtikelToBestellung(auftrag, 1, "Weider 52% Protein Bar 24x50g Milchschokolade");
            AddArtikelToBestellung(auftrag001, 1, teilware);
            AddArtikelToBestellung(auftrag002, 1, teilware);
            AddArtikelToBestellung(auftrag003, 1, teilware);
            AddArtikelToBestellung(auftrag004, 1, teilware);

            // The five orders are registered only after all their lines are in place.
            AddBestellung(auftrag);
            AddBestellung(auftrag001);
            AddBestellung(auftrag002);
            AddBestellung(auftrag003);
            AddBestellung(auftrag004);

            // These three orders also set creation and delivery dates, address and customer name,
            // and book no stock.
            auftrag = new AuftragForFake { AuftragsNr = "AU200903241", Erstellt = new DateTime(2009, 3, 24, 12, 55, 3), Lieferdatum = new DateTime(2009, 3, 25, 12, 12, 41), Adresse = "Musterweg 1, 12345 Musterstadt", Kundenname = "Musterfirma AG" };
            AddArtikelToBestellung(auftrag, 10, "Milch 1l");
            AddArtikelToBestellung(auftrag, 10, "Müsliriegel, 8x80g");
            AddArtikelToBestellung(auftrag, 1, "Laufband");
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU200903221", Erstellt = new DateTime(2009, 3, 22, 20, 25, 6), Lieferdatum = new DateTime(2009, 3, 25, 14, 42, 25), Adresse = "Beispielallee 2, 23456 Beispielstadt", Kundenname = "Musterfirma AG" };
            AddArtikelToBestellung(auftrag, 20, "Proteinriegel, Müsli, 4er Pack");
            AddArtikelToBestellung(auftrag, 10, "Proteinriegel, Nougat, 4er Pack");
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU200903201", Erstellt = new DateTime(2009, 3, 20, 22, 16, 18), Lieferdatum = new DateTime(2009, 3, 25, 13, 35, 37), Adresse = "Testgasse 3, 34567 Testdorf", Kundenname = "Musterfirma AG" };
            // Two of the article objects are kept for the return steps that follow.
            var artikelSport4 = AddArtikelToBestellung(auftrag, 5, "Energy Cake Riegel 24x125g Mandel");
            var artikelSport7 = AddArtikelToBestellung(auftrag, 5, "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch");
            AddArtikelToBestellung(auftrag, 5, "Weider 52% Protein Bar 24x50g Milchschokolade");
            AddBestellung(auftrag);

            // auftrag still refers to the order created just above, so the return covers all 5
            // ordered units of its second article with the reason "Keine Angabe".
            CreateRetourePosition(auftrag.Key, artikelSport7.Key, 5, ReturnReasonList.First(r => r.Name.Equals("Keine Angabe")));

            // FirstOrDefault makes the rest optional: without a location named "ret", neither the
            // second return position nor the returned unit is created.
            var ret001Lagerplatz = Lagerplaetze.FirstOrDefault(l => l.Name == "ret");
            if (ret001Lagerplatz != null)
            {
                var zustandNeu = ZustandList.First(z => z.Name.Equals("Neu"));
                var ablehnungRetourgrund = ReturnReasonList.First(r => r.Name.Equals("falsch geliefert"));

                // GetOrCreateArtikel takes the line's key and the "Neu" state, and the Key of its
                // result is used for a second return position of 2 units.
                var sport4 = GetOrCreateArtikel(artikelSport4.Key, zustandNeu, null);
                var additionalReturnPos = CreateRetourePosition(auftrag.Key, sport4.Key, 2, ablehnungRetourgrund, zustandNeu, "", "Originalverpackung", -1);

                // The unit is built by hand and added straight to the location's Artikel list
                // instead of being booked through PerformPlusbuchung, so that it can carry the
                // return position in RetourePos.
                var jump = new ArtikelAufWarenLagerPlatzItemForFake();
                // Values are copied from sport4 first; ChargeNummer, Mhd, the location and the
                // quantity are set afterwards, so these settings take the place of whatever was
                // copied. Only 1 of the 2 returned units is placed.
                jump.AssignValuesFrom(sport4);
                jump.ChargeNummer = string.Empty;
                jump.Mhd = new DateTime(2020, 12, 13);
                jump.WarenLagerPlatz = ret001Lagerplatz;
                jump.MengeAktuell = 1;
                jump.RetourePos = additionalReturnPos;
                ret001Lagerplatz.Artikel.Add(jump);
            }

            auftrag = new AuftragForFake { AuftragsNr = "AU20191205" };
            // Ordered 111 against 200 booked.
            artikel = AddArtikelToBestellung(auftrag, 111, "Alco-Albert 4302-11 Buchstützen aus Metall, 125 x 140 x 140 mm, 1 Paar, schwarz");
            PerformPlusbuchung("16", artikel, 200);
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU20201001" };
            // This overload adds a two-value decimal array to each line, and the same name is
            // added twice with different arrays.
            AddArtikelToBestellung(auftrag, 2, "Geschenkpapier", new decimal[] { 10, 10 });
            AddArtikelToBestellung(auftrag, 1, "Geschenkpapier", new decimal[] { 15, 25 });
            // Bookings by name carry arrays too. Of the ordered pairs, only {15, 25} matches a
            // booked pair exactly; {10, 10} matches none.
            PerformPlusbuchung("0.03", "Geschenkpapier", 5, null, null, new decimal[] { 25, 25 });
            PerformPlusbuchung("0.03", "Geschenkpapier", 2, null, null, new decimal[] { 15, 15 });
            PerformPlusbuchung("0.03", "Geschenkpapier", 1, null, null, new decimal[] { 15, 25 });
            // Pappe is ordered with the pairs {25, 10} and {10, 15} but booked only with {25, 25}.
            AddArtikelToBestellung(auftrag, 1, "Pappe", new decimal[] { 25, 10 });
            AddArtikelToBestellung(auftrag, 2, "Pappe", new decimal[] { 10, 15 });
            PerformPlusbuchung("0.03", "Pappe", 2, null, null, new decimal[] { 25, 25 });
            AddBestellung(auftrag);

            //PROD-Aufträge
            auftrag = new AuftragForFake { AuftragsNr = "AU20210217", IsProduktionsAuftrag = true};
            // IsProduktionsAuftrag flags these as production orders. Their lines are added first,
            // and stock for them is booked only after both orders are registered.
            AddArtikelToBestellung(auftrag, 1, "Trinkflasche XL");
            AddArtikelToBestellung(auftrag, 1, "BMX-Rad");
            AddArtikelToBestellung(auftrag, 1, "Fahrradhandschuhe");
            AddArtikelToBestellung(auftrag, 1, "Proteinriegel, Nougat, 4er Pack");
            AddArtikelToBestellung(auftrag, 2, "Isotonischer Drink, 0,5-Liter-Flasche");
            AddArtikelToBestellung(auftrag, 1, "Geschenkpapier", new decimal[] { 10, 15 });
            AddArtikelToBestellung(auftrag, 1, "Geschenkpapier", new decimal[] { 20, 25 });
            AddBestellung(auftrag);

            auftrag = new AuftragForFake { AuftragsNr = "AU20210223", IsProduktionsAuftrag = true};
            AddArtikelToBestellung(auftrag, 2, "Proteinriegel, Nougat, 4er Pack");
            AddArtikelToBestellung(auftrag, 1, "Geschenkpapier", new decimal[] { 15, 20 });
            AddBestellung(auftrag);

            // Trinkflasche XL and BMX-Rad are each booked with 1, matching their order of 1, and
            // Fahrradhandschuhe gets 4 for 1. Geschenkpapier is booked only with {25, 25}, a pair
            // that no production line asks for. The protein bars and the drink get no booking in
            // this block.
            PerformPlusbuchung("A.01.21", "Trinkflasche XL", 1, null);
            PerformPlusbuchung("A.01.22", "BMX-Rad", 1, null);
            PerformPlusbuchung("A.01.21", "Fahrradhandschuhe", 4, null);
            PerformPlusbuchung("A.01.22", "Geschenkpapier", 3, null, null, new decimal[] { 25, 25 });
        }
    }
}
