/*
 * One pick position: amount, storage place, article, batch and best-before duties, boxes, article
 * storage list, valid and chosen best-before/batch combinations, and an AutoStore bin.
 * IsPoolPosPossible takes any object and returns true only when it is another position for the
 * same article at the same storage place.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenPosition : KeyObject
    {
        public decimal PickAnzahl { get; set; }

        public string WarenLagerPlatzName { get; set; }
        public int WarenLagerPlatzKey { get; set; }

        public Artikel.Artikel? Artikel { get; set; }

        public bool IsChargenPflicht { get; set; }
        public bool IsMhdPflicht { get; set; }

        public List<PickBox>? BoxPlatz { get; set; }

        public List<ArtikelSpeicherMitFaktor>? ArtikelSpeicherList { get; set; }

        public List<MhdChargeForPickliste>? ValidMhdChargeCombinations { get; set; }

        public MhdCharge? SelectedMhdChargeCombination { get; set; }

        public AutoStoreBin AutoStoreBin { get; set; }

        public bool IsPoolPosPossible(object position)
        {
            switch (position)
            {
                // The same key means the same position, and a position never matches itself.
                case PicklistenPosition posInPool and not null when posInPool.Key == this.Key:
                    return false;
                // Same article: the result depends on the storage place key, so article 5 at
                // places 10 and 10 gives true, and at 10 and 11 gives false. A different article
                // falls through to default.
                case PicklistenPosition posInPool and not null when posInPool.Artikel.Key.Equals(this.Artikel.Key):
                    return posInPool.WarenLagerPlatzKey.Equals(this.WarenLagerPlatzKey);
                case PicklistenPositionForFake posInPool and not null when posInPool.Key == this.Key:
                    return false;
                // The in-memory position type follows the same two rules.
                case PicklistenPositionForFake posInPool and not null when posInPool.Artikel.Key.Equals(this.Artikel.Key):
                    return posInPool.WarenLagerPlatzKey.Equals(this.WarenLagerPlatzKey);
                // Overview rows have no keys, so they are compared by article number and storage
                // place name instead.
                case PicklistenPosInUebersicht posInPool and not null:
                {
                    return posInPool.ArtikelNummer.Equals(this.Artikel.Nummer) &&
                           posInPool.WarenLagerPlatzName.Equals(this.WarenLagerPlatzName);
                }

                // Null and every other type return false.
                default: return false;
            }
        }
    }
}
