/*
 * A pick list with its name, number, template type and list type, order count, total and picked
 * amounts, last change, comment, colour, priority and active user.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class Pickliste : KeyObject
    {
        public string Name { get; set; }
        public string PicklisteNr { get; set; }
        public PicklistenVorlageTyp PicklistenVorlagenTyp { get; set; }
        public PicklistenTyp PicklistenTyp { get; set; }
        public int AnzahlAuftrage { get; set; }
        public decimal ArtikelMenge { get; set; }
        public decimal ArtikelMengeGepickt { get; set; }
        public DateTime LastChange { get; set; }
        public string Kommentar { get; set; }
        public string Color { get; set; }
        public int Prio { get; set; }

        public Benutzer.Benutzer ActiveUser { get; set; }
    }
}
