/*
 * An in-memory pick position tied to an order, with priority, amount, stock factor, storage place,
 * article, status, box and subset values. AssignValuesFrom copies every field except Key, sharing
 * references to the order, article, box and subset list. MapToPicklistenPosition turns it into a
 * PicklistenPosition. It takes the storage list, the best-before and batch data and the duty flags
 * from the caller, and adds one PickBox when a box is set.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenPositionForFake : KeyObject
    {
        public int Prio { get; set; }
        public int BestellungPositionKey { get; set; }
        public AuftragForFake Bestellung { get; set; }
        public decimal PickAnzahl { get; set; }
        public decimal BestandFactor { get; set; }

        public string WarenLagerPlatzName { get; set; }
        public int WarenLagerPlatzKey { get; set; }

        public ArtikelForFake? Artikel { get; set; }

        public PicklistenPositionStatus Status { get; set; }

        public BoxPlatz.BoxPlatz? BoxPlatz { get; set; }
        public List<ArtikelSubsetValue>? SubsetValues { get; set; }
        public string? SubsetDimension { get; set; }

        public void AssignValuesFrom(PicklistenPositionForFake position)
        {
            Prio = position.Prio;
            BestellungPositionKey = position.BestellungPositionKey;
            Bestellung = position.Bestellung;
            PickAnzahl = position.PickAnzahl;
            BestandFactor = position.BestandFactor;
            WarenLagerPlatzName = position.WarenLagerPlatzName;
            WarenLagerPlatzKey = position.WarenLagerPlatzKey;
            Artikel = position.Artikel;
            Status = position.Status;
            BoxPlatz = position.BoxPlatz;
            SubsetValues = position.SubsetValues;
            SubsetDimension = position.SubsetDimension;
        }

        public PicklistenPosition MapToPicklistenPosition(
            List<ArtikelSpeicherMitFaktor>? artikelSpeicherList,
            List<MhdChargeForPickliste>? validMhdChargeCombinations, 
            MhdCharge? selectedMhdChargeCombination, 
            bool isChargenPflicht, 
            bool isMhdPflicht
            )
        {
            // BoxPlatz starts as an empty list, so the result never has a null box list, even
            // without a box. Prio, Status, BestandFactor and subset values are not carried over.
            var newPos = new PicklistenPosition
            {
                Key = Key,
                PickAnzahl = PickAnzahl,
                WarenLagerPlatzName = WarenLagerPlatzName,
                WarenLagerPlatzKey = WarenLagerPlatzKey,
                Artikel = (ArtikelForFake?)Artikel,
                IsChargenPflicht = isChargenPflicht,
                IsMhdPflicht = isMhdPflicht,
                BoxPlatz = [],
                ArtikelSpeicherList = artikelSpeicherList,
                ValidMhdChargeCombinations = validMhdChargeCombinations,
                SelectedMhdChargeCombination = selectedMhdChargeCombination
            };

            if (BoxPlatz != null)
            {
                // The single PickBox takes the whole PickAnzahl as its order amount, so PickAnzahl
                // 4 with box key 12 gives AuftragMenge 4 and Key 12. Bestellung must be set here,
                // and the box's Status and WarenLagerPlatzKey stay at their defaults.
                newPos.BoxPlatz.Add(new PickBox
                              {
                                  AuftragMenge = PickAnzahl,
                                  Key = BoxPlatz.Key,
                                  BoxPlatzId = BoxPlatz.BoxPlatzId,
                                  AuftragKey = Bestellung.Key,
                                  AuftragNr = Bestellung.AuftragsNr
                              });
            }
            return newPos;
        }
    }
}
