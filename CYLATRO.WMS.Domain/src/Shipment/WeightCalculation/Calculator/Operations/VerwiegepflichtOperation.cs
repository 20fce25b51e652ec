/*
 * Weight-calculation step that sets FinalWeight to the configured custom weight only when
 * calculation is supported and the weight obligation is AlwaysOverride. Otherwise it returns an
 * empty WeightResult.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations;

internal class VerwiegepflichtOperation : IOperation<InputData, WeightResult>
{
    public IWeightResult Invoke(InputData inputData)
    {
        // The unsupported mode is checked first, so even AlwaysOverride yields an empty result in
        // that mode.
        if (inputData.Config.CylatroShippingLabelsWeightCalculationMode == CylatroShippingLabelsWeightCalculationMode.CalculationNotSupported)
        {
            return new WeightResult();
        }

        if (inputData.Config.WeightObligation == WeightObligation.AlwaysOverride)
        {
            return new WeightResult
            {
                FinalWeight = inputData.Config.CustomWeight
            };
        }

        return new WeightResult();
    }
}
