/*
 * Holds the box-filling items of one order (BestellungKey, BestellNr) on one box place
 * (BoxPlatzKey, BoxPlatzName), together with MengePickwagen and MengeBox quantities.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenGroup
    {
        public decimal MengePickwagen { get; set; }

        public decimal MengeBox { get; set; }

        public int BestellungKey { get; set; }

        public string BestellNr { get; set; }

        public int BoxPlatzKey { get; set; }

        public string BoxPlatzName { get; set; }

        public List<BoxenFuellenItem> Items { get; set; }
    }
}
