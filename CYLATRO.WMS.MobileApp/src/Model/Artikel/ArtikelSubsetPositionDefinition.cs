/*
 * The subset definition of an article: stock formula, default unit key, ground values per
 * dimension and the available units. ArtikelAufWarenLagerPlatzItemForFake passes it to
 * TeilmengenUtils.GenerateDimensionen.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetPositionDefinition
    {
        public int Key { get; set; }

        public string DisplayName { get; set; }

        public string StockFormula { get; set; }

        public int MeasurementUnitKey { get; set; }

        public List<ArtikelSubsetGroundValue> GroundValues { get; set; }

        public List<ArtikelSubsetMeasurementUnit> MeasurementUnits { get; set; }
    }
}
