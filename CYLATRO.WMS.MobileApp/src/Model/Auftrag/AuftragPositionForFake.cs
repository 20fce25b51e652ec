/*
 * One position of an AuftragForFake: an article, its quantity (summed by AuftragForFake.GetMenge)
 * and its subset values.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Auftrag
{
    public class AuftragPositionForFake : KeyObject
    {
        public decimal Menge { get; set; }

        public ArtikelForFake Artikel { get; set; }

        public List<ArtikelSubsetValue> SubsetValues { get; set; }
    }
}
