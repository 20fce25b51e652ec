/*
 * Helpers for the in-memory DataProvider that move stock, check targets and seed data, working on
 * the shared Lagerplaetze, Workbenches, WarenLagerBereiche and _defaultPickwagen collections.
 * NachschubProduktion takes stock for a replenishment or production pick position from wherever
 * that position currently holds it, books it onto a target location and closes the position.
 * CheckNachschubZielplatz throws if a target location does not fit the position's configured
 * target. The other helpers list a pick list's uncounted locations, create AutoStore bins with
 * starter stock, and turn MHD/Charge homogeneity results into article errors.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;
using System.Collections;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Drucken;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        #region Methods

        ////Methoden, die man evtl innerhalb der Fake brauchen könnte.

        private void NachschubProduktion(PicklistenPositionForFake position, WarenLagerPlatzForFake newLagerPlatz, NachschubProduktionArtikelInfo artikelInfo)
        {
            // The source depends on the position's status: a fresh position still takes from its
            // own storage location, a picked one from the default pick cart, and a boxed one from
            // its box.
            WarenLagerPlatzForFake oldLagerplatz;
            if(position.Status == PicklistenPositionStatus.Angelegt)
            {
                oldLagerplatz = Lagerplaetze.FirstOrDefault(p => p.Key == position.WarenLagerPlatzKey);

            }
            else if(position.Status == PicklistenPositionStatus.Gepickt)
            {
                oldLagerplatz = _defaultPickwagen;
            }
            else if(position.Status == PicklistenPositionStatus.InBox)
            {
                oldLagerplatz = GetBox(position.BoxPlatz.Key);
            }
            else
            {
                // Any status other than Angelegt, Gepickt or InBox is rejected.
                throw new DataProviderException("Position im falschen Status");
            }

            // First throws if nothing matches. Except for Angelegt, the stock must belong to the
            // position's order, either through the location or through the item. An empty Charge
            // or SubsetNumber, or an Mhd of DateTime.MinValue, means any value is accepted. Only
            // items with stock above zero qualify.
            ArtikelAufWarenLagerPlatzItemForFake artikel = oldLagerplatz.Artikel.First(a => a.Key == position.Artikel.Key
            && (position.Status == PicklistenPositionStatus.Angelegt || oldLagerplatz.BestellungKey == position.Bestellung.Key || a.BestellungKey == position.Bestellung.Key)
            && (string.IsNullOrEmpty(artikelInfo.Charge) || a.ChargeNummer == artikelInfo.Charge) 
                && (artikelInfo.Mhd == DateTime.MinValue || a.Mhd.Equals(artikelInfo.Mhd))  
                && (string.IsNullOrEmpty(artikelInfo.SubsetNumber) || a.SubsetNumber == artikelInfo.SubsetNumber) 
                && a.MengeAktuell > 0);

            // The entered piece count is converted into stock units. For example, 3 pieces with a
            // BestandsFaktor of 12 remove 36, and the returned amount is what gets added at the
            // target.
            decimal menge = oldLagerplatz.RemoveArtikel(artikel, artikelInfo.Stueckzahl * artikel.BestandsFaktor, true);

            if(oldLagerplatz.Artikel.Count == 0) //Hinweis auf ArtikelAufWarenLagerPlatz_FK_BestellArtikel_fkBestellung_INDEX.
            {
                // An emptied source loses its order binding, so later lookups no longer treat it
                // as tied to that order.
                oldLagerplatz.BestellungKey = 0;
            }

            // The target item takes over charge, MHD, subset values and factor from the source
            // item, so the batch attributes travel with the stock.
            var newArtikel = newLagerPlatz.GetOrCreateArtikel(position.Artikel, artikel.ChargeNummer, artikel.Mhd, artikel.SubsetValues, artikel.BestandsFaktor);
            newArtikel.MengeAktuell += menge;

            position.Status = PicklistenPositionStatus.Abgeschlossen;
            
        }


        /// <summary>
        /// Only the most specific target given is checked: a location name wins over a workbench,
        /// and a workbench wins over an area. If all three are empty, any location passes. First
        /// throws if the named workbench or area does not exist.
        /// </summary>
        private void CheckNachschubZielplatz(WarenLagerPlatzForFake newLagerPlatz, PicklistenPositionForFake position)
        {
            var (bereich, workbench, warenlagerplatz) = GetNachschubProduktionZielplatz(position);

            if(!string.IsNullOrEmpty(warenlagerplatz))
            {
                if(warenlagerplatz != newLagerPlatz.Name)
                {
                    throw new DataProviderException("Falscher Lagerplatz");
                }
            }
            else if(!string.IsNullOrEmpty(workbench))
            {
                if (!Workbenches.First(w => w.Name == workbench).LagerPlaetze.Contains(newLagerPlatz))
                {
                    throw new DataProviderException("Falscher Lagerplatz");
                }
            }
            else if(!string.IsNullOrEmpty(bereich))
            {
                if (!WarenLagerBereiche.First(b => b.Kuerzel == bereich).LagerPlaetze.Contains(newLagerPlatz))
                {
                    throw new DataProviderException("Falscher Lagerplatz");
                }
            }




        }


        private IEnumerable<WarenLagerPlatzForFake> GetUngezaehltePlaetze(PicklisteForFake pickliste)
        {
            // This relies on the enum order: statuses below Gepickt count as not yet handled.
            // Positions are grouped by location key, so each location appears once, and First
            // throws for a key that is not in Lagerplaetze.
            return pickliste.Positionen.Where(pos => pos.Status < PicklistenPositionStatus.Gepickt)
               .GroupBy(pos => pos.WarenLagerPlatzKey)
               .Select(g => Lagerplaetze.First(p => p.Key == g.First().WarenLagerPlatzKey));
        }


        private void AddAutostoreBin(int i)
        {
            // The name pads the id to four digits, so id 11 gives BinLocationPrefix followed by
            // 0011.
            WarenLagerPlatzForFake warenLagerPlatz = new WarenLagerPlatzForFake()
            {
                AutoStoreBinId = i,
                AutoStoreBinMode = AutoStoreBinMode.ImGrid,
                Name = $"{BinLocationPrefix}{i:D4}",
                Typ = LagerPlatzTyp.Automatikplatz
            };

            AddLagerplatz(warenLagerPlatz);

        }

        private void SetupEinlagerungR2Autostore()
        {
            // Books 1000 units each of two articles onto "we", then creates bins 11 through 100
            // inclusive, which is 90 bins.
            PerformPlusbuchung("we", "Fitnesstracker", 1000, null, null);
            PerformPlusbuchung("we", "Pulsuhr", 1000, null, null);

            for (int i = 11; i <= 100; i++)
            {
                AddAutostoreBin(i);
            }
        }

        /// <summary>
        /// Returns true only when one of the two MHD/Charge error codes came back and an error was
        /// added at listIndex. Any other result, warnings included, adds nothing and returns false.
        /// </summary>
        private bool SetMhdChargeHomogeneousError(bool ignoreWarnings, string benutzer, WarenLagerPlatzForFake lagerplatz, WarenBuchungArtikelInfoWithArtikelKey artikelInfo, int listIndex, List<ArtikelErrorActionResult> fehlerBeiArtikelEingabe, int quellPlatzId = 0)
        {
            var result = this.CheckMhdChargeHomogeneous(lagerplatz.Key, artikelInfo, benutzer, ignoreWarnings,quellPlatzId);
            if(result == InputErrorCode.MhdChargeExist)
            {
                var err = new ArtikelError()
                {
                    ListIndex = listIndex,
                    Key = artikelInfo.Key,
                    ErrorText = "Die gleiche MHD/Charge existiert bereits auf einem anderen Platz.",
                    ErrorRessource = nameof(InputErrorCode.MhdChargeExist)
                };

                fehlerBeiArtikelEingabe.Add(new ArtikelErrorActionResult(err, InputErrorCode.MhdChargeExist));
                return true;
            }
            else if(result == InputErrorCode.OtherMhdChargeExist)
            {
                var err = new ArtikelError()
                {
                    ListIndex = listIndex,
                    Key = artikelInfo.Key,
                    ErrorText = "Es existiert bereits ein anderes MHD/Charge auf dem Platz.",
                    ErrorRessource = nameof(InputErrorCode.OtherMhdChargeExist)
                };

                fehlerBeiArtikelEingabe.Add(new ArtikelErrorActionResult(err, InputErrorCode.OtherMhdChargeExist));
                return true;
            }
            return false;
        }

        #endregion
    }
}
