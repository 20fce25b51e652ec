/*
 * Holds the data of one goods receipt put-away: the booked articles, the delivery advice package,
 * supplier and supplier order keys, delivery note, delivery date and comment. AssignValuesFrom
 * lets one instance take over another's values field by field.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class Einlagerung
    {
        public List<WarenBuchungArtikelInfoEinlagerung> Artikel { get; set; }
        public LieferAvisPaket LieferAvisPaket { get; set; }
        public int LieferantKey { get; set; }
        public int LieferantenBestellungKey { get; set; }
        public string Lieferschein { get; set; }
        public DateTime Lieferdatum { get; set; }
        public string Kommentar { get; set; }
        
        /// <summary>
        /// Copies references, so Artikel afterwards is the same list object as other.Artikel and
        /// changes through either instance are seen by both.
        /// </summary>
        public virtual void AssignValuesFrom(Einlagerung other)
        {
            Artikel = other.Artikel;
            LieferAvisPaket = other.LieferAvisPaket;
            LieferantKey = other.LieferantKey;
            LieferantenBestellungKey = other.LieferantenBestellungKey;
            Lieferschein = other.Lieferschein;
            Lieferdatum = other.Lieferdatum;
            Kommentar = other.Kommentar;
        }
    }
}
