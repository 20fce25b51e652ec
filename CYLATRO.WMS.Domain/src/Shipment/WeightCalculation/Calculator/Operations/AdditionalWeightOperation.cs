/*
 * Reports the configured additional weight as the calculated weight. It is also the final weight
 * unless a fixed shipping value applies in Round mode or the obligation is Overwritten; in those
 * cases the final weight is 0.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations;

internal class AdditionalWeightOperation : IOperation<IInputData, WeightResult>
{
    public IWeightResult Invoke(IInputData inputData)
    {
        if (inputData.Config.HasFixedShippingValue && inputData.Config.CylatroShippingLabelsWeightCalculationMode == CylatroShippingLabelsWeightCalculationMode.Round)
        {
            return new WeightResult
            {
                CalculatedWeight = inputData.Config.AdditionalWeight,
                FinalWeight = 0.0M,
            };
        }

        // For Overwritten, WeightCalculationService later sets FinalWeight from CustomWeight,
        // whatever the pipeline returns.
        if (inputData.Config.WeightObligation == WeightObligation.Overwritten)
        {
            return new WeightResult
            {
                CalculatedWeight = inputData.Config.AdditionalWeight,
                FinalWeight = 0.0M,
            };
        }

        return new WeightResult
        {
            CalculatedWeight = inputData.Config.AdditionalWeight,
            FinalWeight = inputData.Config.AdditionalWeight,
        };
    }
}
