/*
 * Carries the box-filling positions for one Pickliste, which is identified by PicklisteKey.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class BoxenFuellenDaten
    {
        public int PicklisteKey { get; set; }

        public List<BoxenFuellenPosition> Positionen { get; set; }
    }
}
