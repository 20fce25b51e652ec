/*
 * The data of one pick list being worked on: its positions, total and picked amounts, order count
 * and boxes. It also holds the results of swapping and repacking boxes, the next storage place
 * name, the template's best-before settings, the active user's key and name, and an
 * InventurCreated count.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PickDaten : ObservableObject
    {
        public int PicklisteKey { get; set; }
        public string PicklisteNr { get; set; }
        public List<PicklistenPosition> PicklistenPos { get; set; }
        public decimal PicklistenMenge { get; set; }
        public decimal PicklistenPickedMenge { get; set; }
        public int AnzahlBestellungen { get; set; }
        public List<BoxPlatz.BoxPlatz> Boxen { get; set; }
        public BoxenTauschenResult? BoxenTauschenResult { get; set; }
        public BoxPlatzUmlagern? BoxenUmpacken { get; set; }
        public string? NextLagerPlatzName { get; set; }
        public int VorlageMhdMinHaltbar { get; set; }
        public bool VorlageMhdAuchAngelaufen { get; set; }
        public int? ActiveUserKey { get; set; }
        public string? ActiveUserName { get; set; }

        public int InventurCreated { get; set; }
    }
}
