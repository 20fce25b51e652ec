/*
 * Puts the configured fixed shipping value in the final weight, with a calculated weight of 0, but
 * only when that value is above 0 and the mode is Round. Otherwise it returns a result with both
 * weights at their default of 0.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations;

internal class FixedShippingValueOperation : IOperation<IInputData, WeightResult>
{
    public IWeightResult Invoke(IInputData inputData)
    {
        if (inputData.Config.HasFixedShippingValue && inputData.Config.CylatroShippingLabelsWeightCalculationMode == CylatroShippingLabelsWeightCalculationMode.Round)
        {
            return new WeightResult
            {
                CalculatedWeight = 0.0M,
                FinalWeight = inputData.Config.FixedShippingValue,
            };
        }

        return new WeightResult();
    }
}
