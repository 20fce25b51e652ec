/*
 * Result of entering subset values: piece count, stock factor, dimension text and the chosen
 * subset values, all set once in the constructor behind get-only properties.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class SubsetInputResult
    {
        public SubsetInputResult(decimal stueckzahl, decimal bestandFactor, string subsetDimensionen, List<ArtikelSubsetValue> subsetValues)
        {
            Stueckzahl = stueckzahl;
            BestandFactor = bestandFactor;
            SubsetDimensionen = subsetDimensionen;
            SubsetValues = subsetValues;
        }
        public decimal Stueckzahl { get; }
        public decimal BestandFactor { get; }
        public string SubsetDimensionen { get; }
        
        public List<ArtikelSubsetValue> SubsetValues { get; }

        /// <summary>
        /// Equality uses only SubsetDimensionen, so two results with the same dimension text but
        /// different piece counts compare equal; two null dimension texts also match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SubsetInputResult subsetInputResult && subsetInputResult.SubsetDimensionen == SubsetDimensionen;
        }
    }
}
