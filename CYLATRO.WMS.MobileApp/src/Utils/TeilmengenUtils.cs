/*
 * Builds text for articles with subsets: a compact key from the article number and subset values,
 * and a readable list of dimensions. Both GenerateDimensionen overloads cast their definition's
 * values to SubsetGroundValue. They then share the private builder, which resolves short names and
 * units by key.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Utils
{
    public static class TeilmengenUtils
    {
        /// <summary>
        /// Values are sorted by DimensionKey and written with the invariant culture as the unit key
        /// followed by the value times 1000. Any dot inside a segment is removed, and the segments
        /// are then joined with dots. Example: article "4711" with value 2.5 and unit key 3 gives
        /// "4711|3*2500".
        /// </summary>
        public static string GenerateSubsetNumber(string artikelNummer, List<ArtikelSubsetValue> subsetValues)
        {
            if (subsetValues == null)
            {
                return null;
            }

            var culture = System.Globalization.CultureInfo.InvariantCulture;

            return string.Format(culture, "{0}|{1}", artikelNummer, string.Join(".", subsetValues.OrderBy(x => x.DimensionKey).Select(x => string.Format(culture, "{1}*{0:G29}", x.Value * 1000, x.MeasurementUnitKey).Replace(".", string.Empty))));
        }

        public static string GenerateDimensionen(ArtikelSubsetPositionDefinition definition, List<ArtikelSubsetValue> subsetValues)
        {
            if (definition == null || subsetValues == null)
            {
                return null;
            }

            return GenerateDimensionen(definition.MeasurementUnits, definition.GroundValues.Select(g => (SubsetGroundValue)g).ToList(), subsetValues);
        }

        public static string GenerateDimensionen(ArtikelSubsetStock definition, List<ArtikelSubsetValue> subsetValues)
        {
            if (definition == null || subsetValues == null)
            {
                return null;
            }

            return GenerateDimensionen(definition.MeasurementUnits, definition.StockValues.Select(g => (SubsetGroundValue)g).ToList(), subsetValues);
        }

        /// <summary>
        /// Keeps the order of subsetValues and formats with the current culture, giving text such
        /// as "L: 2.5mm, B: 3mm". First throws InvalidOperationException when a dimension key or
        /// unit key has no match.
        /// </summary>
        private static string GenerateDimensionen(List<ArtikelSubsetMeasurementUnit> measurementUnits, IList<SubsetGroundValue> subsetGroundValues, List<ArtikelSubsetValue> subsetValues)
        {
            List<string> displayvalues = new List<string>();

            foreach (ArtikelSubsetValue subsetValue in subsetValues)
            {
                string shortname = subsetGroundValues.First(n => n.DimensionKey == subsetValue.DimensionKey).DisplayShortName;

                ArtikelSubsetMeasurementUnit measurementUnit = measurementUnits.First(m => m.Key == subsetValue.MeasurementUnitKey);

                string displayvalue = string.Format("{0}: {1:G29}{2}", shortname, subsetValue.Value, measurementUnit.UnitCode);
                displayvalues.Add(displayvalue);
            }

            return string.Join(", ", displayvalues);
        }
    }
}
