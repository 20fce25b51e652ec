/*
 * Provides subset ("Teilmengen") logic and seed data for the local data provider. It can cut
 * pieces off a stocked subset article, count how many pieces of one size fit into another, and
 * turn piece counts into stock quantities. It also fills the lists of warehouses, conditions,
 * return reasons, measurement units, subset definitions and initial stock. The subset methods find
 * articles and storage places in ArtikelList and Lagerplaetze and hand unit conversion and formula
 * evaluation to _formulaService. The Initialize methods replace shared lists, and
 * InitializeBestand books stock into storage places that it looks up by name.
 */
namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.Model.WarenLager;
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.Model.Zustand;
    using CYLATRO.WMS.MobileApp.Service;

public partial class DataProvider : IDataProvider
{
    /// <summary>
    /// Cuts TargetQuantity pieces of length or width Value (in the split unit) off one subset stock
    /// entry on a storage place, and books them as a separate entry with the same charge and MHD.
    /// The original entry keeps the shortened rest. Every lookup uses First, so an unknown article,
    /// place, subset number, dimension or unit key throws InvalidOperationException.
    /// </summary>
    public SubsetSplitSuccessfull TeilmengeZuschneiden(int lagerPlatzId, SubsetSplit subsetSplit)
            {
                var artikel = this.ArtikelList.First(a => a.Key == subsetSplit.ArtikelKey);
                var lagerplatz = this.Lagerplaetze.First(p => p.Key == lagerPlatzId);
                // The stock entry must match both the article key and the subset number, because
                // one article can lie on a place as several subsets with different dimensions.
                var artikelAufLagerplatz =
                    lagerplatz.Artikel.First(a => a.Key == artikel.Key && a.SubsetNumber == subsetSplit.SubsetNumber);

                var definition = artikel.ArtikelSubsetPositionDefinition;
                // Takes the stocked value of the dimension being cut, e.g. the current length of a
                // roll.
                var subsetValue = artikelAufLagerplatz.SubsetValues.First(v =>
                    v.DimensionKey == subsetSplit.DimensionKey);
                var groundValue = definition.GroundValues.First(g => g.DimensionKey == subsetValue.DimensionKey);
                var splitMeasurementUnit = definition.MeasurementUnits.First(m => m.Key == subsetSplit.MeasurementUnitKey);
                var definitionMeasurementUnit =
                    definition.MeasurementUnits.First(m => m.Key == definition.MeasurementUnitKey);

                // Brings the requested piece size into the definition's unit, so it can be
                // subtracted from the stocked values, which are held in that unit.
                var splitGroundValue =
                    _formulaService.ConvertValue(subsetSplit.Value, splitMeasurementUnit, definitionMeasurementUnit);
                // Amount of the dimension consumed overall: e.g. 3 pieces of 50 use up 150 of the
                // stocked dimension.
                var totalSplitStock = subsetSplit.TargetQuantity * splitGroundValue;

                // Three independent copies are needed: one to price a single piece, one for the
                // shortened rest, and one as the dimensions of the new split entry. None of them
                // may change the original's values before the rest is computed.
                var currentBaseValues = artikelAufLagerplatz.CloneSubsetValues();
                var restBaseValues = artikelAufLagerplatz.CloneSubsetValues();
                var splitValues = artikelAufLagerplatz.CloneSubsetValues();

                // Replaces only the cut dimension with the piece size; the other dimensions stay
                // as stocked, so the formula yields the stock quantity of exactly one piece.
                currentBaseValues.First(v => v.DimensionKey == subsetSplit.DimensionKey).Value = splitGroundValue;

                var quantity = _formulaService.Calculate(artikel.ArtikelSubsetPositionDefinition, currentBaseValues);
                // Stock quantity removed: pieces times the quantity of one piece.
                var totalSplit = subsetSplit.TargetQuantity * quantity;

                var baseValue = restBaseValues.First(v => v.DimensionKey == subsetSplit.DimensionKey);
                // Shortens the rest by everything cut, e.g. a stocked length of 200 minus 150
                // leaves 50.
                baseValue.Value -= totalSplitStock;

                var restQuantity = _formulaService.Calculate(definition, restBaseValues);
                // The original entry takes the shortened dimensions together with the quantity the
                // formula gives for them.
                artikelAufLagerplatz.SetSubsetValues(restBaseValues, restQuantity);

                // Subtracts the cut quantity from the entry's current amount after its subset
                // values have been replaced.
                artikelAufLagerplatz.MengeAktuell -= totalSplit;

                // If the rest stock quantity is below zero or the rest is stocked out, remove the rest stock from the lagerplatz.
                if ((artikelAufLagerplatz.MengeAktuell < 0) || subsetSplit.StockOutRest)
                {
                    // The entry is removed after its amount has been reduced, so a negative result
                    // or an explicit stock-out of the rest both drop it from the place.
                    lagerplatz.Artikel.Remove(artikelAufLagerplatz);
                }

                var splitSubsetValue = splitValues.First(v => v.DimensionKey == subsetSplit.DimensionKey);
                // The split entry keeps the original's other dimensions, with only the cut
                // dimension set to the piece size.
                splitSubsetValue.Value = splitGroundValue;

                // Matching by place, article, charge, MHD and the split dimensions lets repeated
                // cuts of the same size add to one entry instead of creating a new one each time.
                var splitArtikelAufLagerplatz =
                    this.GetOrCreateArtikelAufWarenLagerPlatz(
                        lagerplatz,
                        artikel,
                        artikelAufLagerplatz.ChargeNummer,
                        artikelAufLagerplatz.Mhd,
                        splitValues,
                        null);
                // Adds the same TargetQuantity * quantity that was taken from the original, so the
                // total quantity across both entries is preserved.
                splitArtikelAufLagerplatz.MengeAktuell += subsetSplit.TargetQuantity * quantity;

                // Converts the remaining dimension back from the definition unit into the unit the
                // caller used, so RestValue is comparable to Value.
                var restMenge = _formulaService.ConvertValue(restBaseValues.First(v => v.DimensionKey == subsetSplit.DimensionKey).Value, definitionMeasurementUnit, splitMeasurementUnit);

                // The result echoes the request and adds the rest size and whether the rest was
                // stocked out, labelled with the dimension's display name.
                return new SubsetSplitSuccessfull()
                           {
                               DimensionKey = groundValue.DimensionKey,
                               DisplayName = groundValue.DisplayName,
                               Value = subsetSplit.Value,
                               TargetQuantity = subsetSplit.TargetQuantity,
                               RestValue = restMenge,
                               MeasurementUnit = splitMeasurementUnit,
                               StockedOutRest = subsetSplit.StockOutRest
                           };
            }
            /// <inheritdoc />
            public decimal GetMaxStueckzahl(List<ArtikelSubsetValue> subsetValues, List<ArtikelSubsetValue> positionSubsetValues, List<ArtikelSubsetMeasurementUnit> measurementUnits)
            {
                // Starts at 1 as the neutral factor, so if any list is null or empty the method
                // returns 1 piece.
                var count = (decimal)1;
                // The ?. comparisons are false for null lists, so null and empty lists skip the
                // calculation alike.
                if ((positionSubsetValues?.Count > 0) && (subsetValues?.Count > 0) && (measurementUnits?.Count > 0))
                {
                    // The two value lists are paired by index, not by key, so both must list the
                    // dimensions in the same order.
                    for (var i = 0; i < subsetValues.Count; i++)
                    {
                        var infoSubsetValue = subsetValues[i];
                        var posSubsetValue = positionSubsetValues[i];

                        if (posSubsetValue.DimensionKey == infoSubsetValue.DimensionKey)
                        {
                            // Converts the available value from its own unit into the unit of the
                            // requested piece, so both sides of the division share a unit.
                            var posSubsetValueInArtikelinfoMeasurementUnit = this._formulaService.ConvertValue(
                                infoSubsetValue.Value,
                                measurementUnits.First(m => m.Key == infoSubsetValue.MeasurementUnitKey),
                                measurementUnits.First(m => m.Key == posSubsetValue.MeasurementUnitKey));
                            // Whole pieces per dimension, multiplied together. Example: 200 by 100
                            // available and pieces of 50 by 30 give floor(4) * floor(3.33) = 4 * 3
                            // = 12.
                            count *= Math.Floor(posSubsetValueInArtikelinfoMeasurementUnit / posSubsetValue.Value);
                        }
                        else
                        {
                            // A dimension mismatch at any index ends the calculation with 0 pieces
                            // instead of a partial product.
                            return 0;
                        }
                    }
                }

                return count;
            }

            /// <inheritdoc />
            public decimal GetMengeFromStueckzahl(ArtikelForFake artikel, decimal stueckzahl, List<ArtikelSubsetValue> subsetValues)
            {
                // Only subset articles need conversion; for all other articles a piece count
                // already is the stock quantity.
                if (artikel.IsTeilmengenArtikel)
                {
                    // Without explicit subset values, the article's ground values are used, which
                    // gives the quantity of one full-size piece.
                    var subsetValueList = subsetValues ?? this.CreateSubsetValuesFromGroundValues(artikel).ToList();

                    var groundValueMenge = this._formulaService.Calculate(artikel.ArtikelSubsetPositionDefinition, subsetValueList);

                    // Example: a piece whose formula gives 0.5 and a count of 4 yields 2.
                    return groundValueMenge * stueckzahl;
                }

                return stueckzahl;
            }
    /// <summary>
    /// Wraps a permission enum value in a Berechtigung whose Key is the enum's integer value.
    /// </summary>
    protected Berechtigung CreateRecht(MobileRechtKey key)
        {
            return new Berechtigung { Key = (int)key };
        }

        protected virtual void InitializeWarenLager()
        {
            // Replaces the list, so a repeated call rebuilds the warehouses instead of adding to
            // them.
            this.WarenLager = new List<UmlagerungsWarenLager>();
            this.CreateWarenLager(
                "Standardlager",
                "STD_Lager",
                UmlagerungsWarenLager.WarenLagerTyp.StandartLager);
            // The WMS warehouse is kept because each goods-receipt place below becomes an entry
            // under its key.
            var wmsLager = this.CreateWarenLager(
                "WMS Lager",
                "WMS_Lager",
                UmlagerungsWarenLager.WarenLagerTyp.WmsLager);

            // alle Wareneingangslagerplätze als einzelne Waren
            var lagerPlaetze = this.GetLagerplaetzeByTyp(LagerPlatzTyp.Wareneingang);
            // Each goods-receipt place is listed as its own WarenLagerPlatz entry, carrying both
            // the WMS warehouse key and the place key.
            foreach (var lagerplatz in lagerPlaetze)
            {
                var warenLagerPlatz = new UmlagerungsWarenLager
                                      {
                                          WarenLagerKey = wmsLager.WarenLagerKey,
                                          Name = lagerplatz.Name,
                                          Kuerzel = "Wareneingang",
                                          LagerTyp = UmlagerungsWarenLager.WarenLagerTyp.WarenLagerPlatz,
                                          WarenLagerPlatzKey = lagerplatz.Key
                                      };
                this.WarenLager.Add(warenLagerPlatz);
            }
        }

        /// <summary>
        /// Hier können die Zustände definiert werden
        /// </summary>
        protected virtual void InitializeZustand()
        {
            // Keys are assigned in insertion order starting at 1, so reordering these entries
            // changes which key each condition gets.
            this.ZustandList = new List<Zustand>();
            var zustandId = 1;
            this.ZustandList.Add(
                new Zustand
                {
                    Key = zustandId, Name = "Neu", Color = "#009a00", IsBestandsfuehrung = true
                });
            zustandId++;
            this.ZustandList.Add(
                new Zustand
                {
                    Key = zustandId, Name = "Gebraucht", Color = "#ff8c19", IsBestandsfuehrung = true
                });
            zustandId++;
            this.ZustandList.Add(
                new Zustand
                {
                    Key = zustandId, Name = "Repariert", Color = "#0050a0", IsBestandsfuehrung = true
                });
            zustandId++;
            // "Defekt" is the only condition with IsBestandsfuehrung set to false.
            this.ZustandList.Add(
                new Zustand
                {
                    Key = zustandId, Name = "Defekt", Color = "#cc0000", IsBestandsfuehrung = false
                });
        }

        protected virtual void InitializeReturnReason()
        {
            // Keys run from 1 in insertion order, as for the conditions; "Keine Angabe" gets key
            // 1.
            this.ReturnReasonList = new List<ReturnReason>();
            var retoureGrundId = 1;
            this.ReturnReasonList.Add(
                new ReturnReason { Key = retoureGrundId, Name = "Keine Angabe", Color = "#0ead00" });
            retoureGrundId++;
            this.ReturnReasonList.Add(
                new ReturnReason { Key = retoureGrundId, Name = "gefällt oder passt nicht", Color = "#0080C0" });
            retoureGrundId++;
            this.ReturnReasonList.Add(
                new ReturnReason { Key = retoureGrundId, Name = "falsch geliefert", Color = "#FF0000" });
            retoureGrundId++;
            this.ReturnReasonList.Add(
                new ReturnReason
                {
                    Key = retoureGrundId,
                    Name = "entspricht nicht der Beschreibung",
                    Color = "#8000FF"
                });
        }

        protected virtual void InitializeTeilmengen()
        {
            // Factor is the size of one unit in meters, with meter itself at 1; "Zoll" is 0.0254,
            // one inch in meters.
            this._meterMeasurementUnits = new List<ArtikelSubsetMeasurementUnit>
                {
                    new ArtikelSubsetMeasurementUnit
                    {
                        Key = 2, Name = "Millimeter", UnitCode = "mm", Factor = (decimal)0.001
                    },
                    new ArtikelSubsetMeasurementUnit
                    {
                        Key = 3, Name = "Zentimeter", UnitCode = "cm", Factor = (decimal)0.01
                    },
                    new ArtikelSubsetMeasurementUnit
                    {
                        Key = 4, Name = "Dezimeter", UnitCode = "dm", Factor = (decimal)0.1
                    },
                    new ArtikelSubsetMeasurementUnit
                    {
                        Key = 5, Name = "Zoll", UnitCode = "in", Factor = (decimal)0.0254
                    },
                    new ArtikelSubsetMeasurementUnit
                    {
                        Key = 6, Name = "Kilometer", UnitCode = "km", Factor = (decimal)1000
                    },
                    new ArtikelSubsetMeasurementUnit
                    {
                        Key = 1, Name = "Meter", UnitCode = "m", Factor = (decimal)1
                    }
                };

            // The names "Laenge" and "Breite" are the variable names used in the stock formula
            // below, and they are also used to pick the dimensions for the definition.
            this._subsetDimensions = new List<ArtikelSubsetGroundValue>
                {
                    new ArtikelSubsetGroundValue
                    {
                        DimensionKey = 2, Name = "Laenge", DisplayName = "Länge", DisplayShortName = "L", CanBeExtend = false
                    },
                    new ArtikelSubsetGroundValue
                    {
                        DimensionKey = 3, Name = "Breite", DisplayName = "Breite", DisplayShortName = "B", CanBeExtend = false
                    }
                };

            this._subsetPositionDefinitions = new List<ArtikelSubsetPositionDefinition>
            {
                new ArtikelSubsetPositionDefinition()
                    {
                        // Yields the area of a piece as a fraction of the ground area: ground 100
                        // by 50 and a piece of 50 by 50 give 2500 / 5000 = 0.5.
                        DisplayName = "Fläche",
                        StockFormula = "(Laenge * Breite) / (grundLaenge * grundBreite)",
                        MeasurementUnitKey = this._meterMeasurementUnits.First(u => u.UnitCode == "cm").Key,
                        MeasurementUnits = this._meterMeasurementUnits,
                        GroundValues = new List<ArtikelSubsetGroundValue>
                            {
                                this._subsetDimensions.First(d => d.Name == "Laenge"),
                                this._subsetDimensions.First(d => d.Name == "Breite")
                            }
                    }
            };
        }

        protected virtual void InitializeBestand()
        {
            // Books initial stock by storage place name and article name; the first argument is
            // the place, the second the article.
            this.PerformPlusbuchung(
                "18",
                "Pulsuhr",
                quantity: 1);

            // Entries of the same article on one place differ here only by MHD, so these bookings
            // seed separate expiry lots.
            this.PerformPlusbuchung(
                "19",
                "Energy Cake Riegel 24x125g Kokos",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 1
                ));
            this.PerformPlusbuchung(
                "19",
                "Energy Cake Riegel 24x125g Mandel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 1));
            this.PerformPlusbuchung(
                "19",
                "Energy Cake Riegel 24x125g Mandel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 2));
            // The fourth positional argument is the charge number; the two bookings create lots
            // "4711" and "4712" of one article.
            this.PerformPlusbuchung(
                "19",
                "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch",
                quantity: 1,
                "4711");
            this.PerformPlusbuchung(
                "19",
                "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch",
                quantity: 1,
                "4712");
            // Charge and MHD vary independently, so place "19" gets four lots of this bar: two
            // charges, each with two dates.
            this.PerformPlusbuchung(
                "19",
                "Weider 52% Protein Bar 24x50g Milchschokolade",
                quantity: 1,
                "5048",
                mhd: new DateTime(2060, 1, 1));
            this.PerformPlusbuchung(
                "19",
                "Weider 52% Protein Bar 24x50g Milchschokolade",
                quantity: 1,
                "5048",
                mhd: new DateTime(2060, 1, 2));
            this.PerformPlusbuchung(
                "19",
                "Weider 52% Protein Bar 24x50g Milchschokolade",
                quantity: 1,
                "5053",
                mhd: new DateTime(2060, 1, 1));
            this.PerformPlusbuchung(
                "19",
                "Weider 52% Protein Bar 24x50g Milchschokolade",
                quantity: 1,
                "5053",
                mhd: new DateTime(2060, 1, 2));

            this.PerformPlusbuchung(
                "8",
                "Pulsuhr",
                quantity: 1);
            // Place "we" receives two BMX bikes in a single booking.
            this.PerformPlusbuchung(
                "we",
                "BMX-Rad",
                quantity: 2);
            this.PerformPlusbuchung(
                "23",
                "Energy Cake Riegel 24x125g Schnitzel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 1));

            this.PerformPlusbuchung(
                "23",
                "Energy Cake Riegel 24x125g Schnitzel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 2));
            this.PerformPlusbuchung(
                "23",
                "Energy Cake Riegel 24x125g Schnitzel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 3));
            this.PerformPlusbuchung(
                "23",
                "Energy Cake Riegel 24x125g Schnitzel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 4));
            this.PerformPlusbuchung(
                "23",
                "Energy Cake Riegel 24x125g Schnitzel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 5));
            this.PerformPlusbuchung(
                "23",
                "Energy Cake Riegel 24x125g Schnitzel",
                quantity: 1,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 6));

            this.PerformPlusbuchung(
                "1",
                "Joola Falcon Medium Tischtennisschläger Griff Anatomisch",
                quantity: 4);

            // Stock on place "1" is not booked through PerformPlusbuchung; the entry is created
            // directly and its amount set by hand.
            var regal1 = this.Lagerplaetze.FirstOrDefault(l => l.Name == "1");
            if (regal1 != null)
            {
                var artikel = this.ArtikelList.FirstOrDefault(a => a.Name == "Fitnesstracker");
                // Uses an empty charge number and DateTime.MinValue as the MHD.
                var warenLagerPlatz = regal1.GetOrCreateArtikel(artikel, string.Empty, DateTime.MinValue, null, 1);
                warenLagerPlatz.MengeAktuell = 1;
            }

            this.PerformPlusbuchung(
                "22",
                "Crosstrainer",
                quantity: 2);
            this.PerformPlusbuchung(
                "22",
                "Laufband",
                quantity: 2);

            // The NextYear and NextYearAndOneDay properties give these lots expiry dates one day
            // apart.
            this.PerformPlusbuchung(
                "21",
                "Energy Cake Riegel 24x125g Mandel",
                quantity: 1,
                chargeNummer: null,
                mhd: this.NextYear);
            this.PerformPlusbuchung(
                "21",
                "Energy Cake Riegel 24x125g Mandel",
                quantity: 1,
                chargeNummer: null,
                mhd: this.NextYearAndOneDay);
            this.PerformPlusbuchung(
                "21",
                "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch",
                quantity: 1,
                "4711");
            this.PerformPlusbuchung(
                "21",
                "All Stars Hy-Pro Deluxe Bar 24x100g Schokolade-Nuss Crunch",
                quantity: 1,
                "4712");
            this.PerformPlusbuchung(
                "21",
                "Weider 52% Protein Bar 24x50g Milchschokolade",
                quantity: 1,
                "5048",
                mhd: this.NextYear);
            this.PerformPlusbuchung(
                "21",
                "Weider 52% Protein Bar 24x50g Milchschokolade",
                quantity: 1,
                "5053",
                mhd: this.NextYearAndOneDay);

            this.PerformPlusbuchung(
                "24",
                "Box-Trainingsset",
                quantity: 1);

            // Formats the index with two digits, booking one bottle on each of places A.01.21 to
            // A.11.21.
            for (var i = 1; i <= 11; i++)
            {
                this.PerformPlusbuchung(
                    $"A.{i:D2}.21",
                    "Trinkflasche XL",
                    quantity: 1);
            }

            // Adds a third MHD lot of the Mandel bar to place "19", seven pieces at once.
            this.PerformPlusbuchung(
                "19",
                "Energy Cake Riegel 24x125g Mandel",
                quantity: 7,
                chargeNummer: null,
                mhd: new DateTime(2050, 1, 3));
            this.PerformPlusbuchung(
                "25",
                "Isotonischer Drink, 0,5-Liter-Flasche Original",
                quantity: 1,
                chargeNummer: "445588",
                mhd: this.NextYear);
            this.PerformPlusbuchung(
                "25",
                "Isotonischer Drink, 0,5-Liter-Flasche Original",
                quantity: 1,
                chargeNummer: "11545",
                mhd: this.NextYearAndOneDay);

            // A single place receives many different articles, including two milk lots that differ
            // only by MHD.
            var lagerfachName = "B.10.21";
            this.PerformPlusbuchung(
                lagerfachName,
                "Kinder-Jogginghose, 128",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Erdbeer-Smoothie, 0,2 Liter",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Kiwi-Smoothie, 0,2 Liter",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Proteinriegel, Müsli, 4er Pack",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Proteinriegel, Nougat, 4er Pack",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Müsliriegel, 8x80g",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Fitnesstracker",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Langhantelstange, 180 cm",
                quantity: 1);
            this.PerformPlusbuchung(
                lagerfachName,
                "Milch 1l",
                quantity: 1,
                chargeNummer: null,
                mhd: this.NextYear);
            this.PerformPlusbuchung(
                lagerfachName,
                "Milch 1l",
                quantity: 1,
                chargeNummer: null,
                mhd: this.NextYearAndOneDay);
            this.PerformPlusbuchung(
                lagerfachName,
                "Milchkännchen",
                quantity: 1);

            // targetMengen passes two values, 25 and 25, for this booking of gift paper.
            this.PerformPlusbuchung(
                "A.04.33",
                "Geschenkpapier",
                quantity: 1,
                chargeNummer: null,
                mhd: null,
                targetMengen: new[] { (decimal)25, (decimal)25 });

            // The two cardboard bookings on A.03.32 differ only in their targetMengen, 10 versus
            // 15.
            this.PerformPlusbuchung(
                "A.03.32",
                "Pappe",
                quantity: 2,
                chargeNummer: null,
                mhd: null,
                targetMengen: new[] { (decimal)10 });

            this.PerformPlusbuchung(
                "A.03.32",
                "Pappe",
                quantity: 2,
                chargeNummer: null,
                mhd: null,
                targetMengen: new[] { (decimal)15 });
        }
    }
}
