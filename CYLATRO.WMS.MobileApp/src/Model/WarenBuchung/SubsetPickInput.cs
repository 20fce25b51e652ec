/*
 * Input for picking part of a subset. Each constructor passes 1 as the base's first argument and
 * records the original subset index, optionally with a PicklistePosKey. Menge converts pieces to
 * stock quantity through BestandFactor.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class SubsetPickInput : SubsetInputResult
    {
        public SubsetPickInput(decimal bestandFactor, string subsetDimensionen, int originalSubsetIndex, List<ArtikelSubsetValue> subsetValues) : base(1, bestandFactor, subsetDimensionen, subsetValues)
        {
            OriginalSubsetIndex = originalSubsetIndex;
        }

        /// <summary>
        /// Only this constructor sets PicklistePosKey; the others leave it null.
        /// </summary>
        public SubsetPickInput(SubsetAuftrag subsetInputResult, int originalSubsetIndex, List<ArtikelSubsetValue> subsetValues) : base(1, subsetInputResult.BestandFactor, subsetInputResult.SubsetDimensionen, subsetValues)
        {
            PicklistePosKey = subsetInputResult.PicklistePosKey;
            OriginalSubsetIndex = originalSubsetIndex;
        }

        public SubsetPickInput(SubsetInputResult subsetInputResult, int originalSubsetIndex) : base(1, subsetInputResult.BestandFactor, subsetInputResult.SubsetDimensionen, subsetInputResult.SubsetValues)
        {
            OriginalSubsetIndex = originalSubsetIndex;
        }

        public int? PicklistePosKey { get; }

        public int OriginalSubsetIndex { get; }

        /// <summary>
        /// Example: a Stueckzahl of 3 with a BestandFactor of 2.5 gives a Menge of 7.5.
        /// </summary>
        public decimal Menge { get => Stueckzahl * BestandFactor; }
    }
}
