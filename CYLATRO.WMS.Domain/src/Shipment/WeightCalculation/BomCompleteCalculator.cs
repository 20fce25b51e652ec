/*
 * Measures how many complete sets of a bill of materials a package holds. Each child's summed item
 * quantity is divided by its per-set target and the ratios are averaged; the result is 0 if any
 * child falls short of one set.
 */
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation;

internal static class BomCompleteCalculator
{
    internal static decimal CalculateMatchingFactor(
        IList<KeyValuePair<int, decimal>> targetDefinition,
        IList<IPackageContentItem> comparison)
    {
        targetDefinition.ArgumentNotNull(nameof(targetDefinition));
        comparison.ArgumentNotNull(nameof(comparison));

        var partialBomCount = 0m;
        var count = targetDefinition.Count;
        foreach (var target in targetDefinition)
        {
            var targetQuantity = target.Value;
            var currentFactor = 0m;
            var comparisonQuantity = comparison
                .Where(c => c.PosId == target.Key)
                .Sum(y => y.Quantity);
            // A missing or non-positive sum becomes the negated target, so the ratio is -1 and the
            // result is 0. A target quantity of 0 makes the division throw DivideByZeroException.
            if (comparisonQuantity <= 0m)
            {
                comparisonQuantity = targetQuantity * -1;
            }

            currentFactor = comparisonQuantity / targetQuantity;
            // Any child below a full set sets the total to 0 and ends the loop. For example, with
            // factors 2 then 0.5, or 0.5 then 2, the total is 0.
            if (currentFactor < 1.0m)
            {
                partialBomCount = 0m;
                break;
            }
            else
            {
                partialBomCount += currentFactor;
            }
        }

        // An empty definition skips the loop and returns 0 here rather than dividing by zero.
        if (count <= 0)
        {
            return 0m;
        }

        // Example: targets 2 and 1 with 4 and 3 items give factors 2 and 3, so (2 + 3) / 2 = 2.5.
        return partialBomCount / count;
    }
}
