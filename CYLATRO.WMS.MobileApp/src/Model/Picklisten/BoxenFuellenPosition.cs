/*
 * Describes one article position to be put into a box: the quantity in the box, the article, stock
 * entries with factors, MHD, Charge, unit and the target PickBox.
 * BoxenFuellenItem.FromBoxenFuellenPosition reads it.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenPosition
    {
        public decimal MengeInBox { get; set; }

        public Artikel.Artikel Artikel { get; set; }

        public List<ArtikelSpeicherMitFaktor> ArtikelSpeicherList { get; set; }

        public DateTime Mhd { get; set; }

        public string Charge { get; set; }

        public string Einheit { get; set; }

        public PickBox BoxPlatz { get; set; }
    }
}
