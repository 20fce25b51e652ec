/*
 * Sums the item weights, then for each bill with at least one complete set swaps the children's
 * summed weight for the bill's stated total weight per set. The checks run in this order: a fixed
 * value in Round mode gives a final weight of 0; a sum plus additional weight below the minimum
 * gives the minimum; Overwritten gives 0; otherwise the final weight equals the sum.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations;

internal class SumupPackageContentsOperation : IOperation<IInputData, WeightResult>
{
    /// <summary>
    /// Weight of one set of children: for each child, the first item with its PosId adds
    /// ShippingWeight, or FallbackWeight when ShippingWeight is not above 0, times the per-set
    /// quantity. Children absent from the package add nothing.
    /// </summary>
    private static decimal SingleBomCalculatedWeight(IInputData inputData, IBomParentFactor bomParent)
    {
        var calculatedBomWeight = 0m;

        // This guard keeps the First call below from throwing for a parent that has no definition.
        if (inputData.BomDefinitions.All(x => x.BomParentIdentifier != bomParent.BomParentIdentifier))
        {
            return 0.0M;
        }

        var firstOrDefault = inputData.BomDefinitions.First(x => x.BomParentIdentifier == bomParent.BomParentIdentifier).BomChildIdQuantities;
        foreach (var bomChild in firstOrDefault)
        {
            var packageContentItem = inputData.PackageContent.FirstOrDefault(x => x.PosId == bomChild.Key);
            if (packageContentItem != null)
            {
                calculatedBomWeight += (packageContentItem.ShippingWeight > 0m ? packageContentItem.ShippingWeight : packageContentItem.FallbackWeight) * bomChild.Value;
            }
        }

        return calculatedBomWeight;
    }

    public IWeightResult Invoke(IInputData inputData)
    {
        var packageContentWeight = inputData.PackageContent.Sum(x => x.CalculatedShippingWeightWithFallback);
        foreach (var bomParent in inputData.BomParentFactors)
        {
            // Truncation counts only whole sets: a factor of 2.5 counts as 2, and anything below 1
            // is skipped.
            var numberOfBoms = (int)decimal.Truncate(bomParent.Factor);
            if (numberOfBoms < 1)
            {
                continue;
            }

            var calculatedBomWeight = SingleBomCalculatedWeight(inputData, bomParent);
            var bomTotalWeight = inputData.BomDefinitions.FirstOrDefault(x => x.BomParentIdentifier == bomParent.BomParentIdentifier)?.BomTotalWeight ?? 0;
            // A bill without a positive total weight leaves the sum unchanged.
            if (bomTotalWeight <= 0)
            {
                continue;
            }

            // Example: sum 10, one set of children weighing 3, total weight 4, 2 sets: 10 - 6 + 8
            // = 12.
            packageContentWeight -= calculatedBomWeight * numberOfBoms;
            packageContentWeight += bomTotalWeight * numberOfBoms;
        }

        if (inputData.Config.HasFixedShippingValue && inputData.Config.CylatroShippingLabelsWeightCalculationMode == CylatroShippingLabelsWeightCalculationMode.Round)
        {
            return new WeightResult
            {
                CalculatedWeight = packageContentWeight,
                FinalWeight = 0.0M,
            };
        }

        // The additional weight counts toward the minimum test only. Example: sum 0.8, additional
        // 0.1, minimum 1 gives 0.9 < 1, so the final weight is 1.
        if (inputData.Config.HasMinShippingValue && packageContentWeight + inputData.Config.AdditionalWeight < inputData.Config.MinShippingValue)
        {
            return new WeightResult
            {
                CalculatedWeight = packageContentWeight,
                FinalWeight = inputData.Config.MinShippingValue,
            };
        }

        if (inputData.Config.WeightObligation == WeightObligation.Overwritten)
        {
            return new WeightResult
            {
                CalculatedWeight = packageContentWeight,
                FinalWeight = 0.0M,
            };
        }

        return new WeightResult
        {
            CalculatedWeight = packageContentWeight,
            FinalWeight = packageContentWeight,
        };
    }
}
