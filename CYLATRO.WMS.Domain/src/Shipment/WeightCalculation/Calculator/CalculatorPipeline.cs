/*
 * Keeps weight operations in the order they are registered and adds a correction weight to a
 * calculated weight, clamping the sum at 0.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator;

internal partial class CalculatorPipeline<T, TResult> : IOperation<T, TResult>
    where T : IInputData
    where TResult : IWeightResult, new()
{
    private readonly IList<IOperation<T, TResult>> _operationList;

    internal CalculatorPipeline()
    {
        this._operationList = new List<IOperation<T, TResult>>();
    }

    /// <summary>
    /// Returns the same pipeline so that registrations chain, as in
    /// WeightCalculationService.CreatePipeline.
    /// </summary>
    public CalculatorPipeline<T, TResult> Register(IOperation<T, TResult> operation)
    {
        this._operationList.Add(operation);
        return this;
    }

    private decimal GetFinalWeightWithCorrection(decimal correctionWeight, decimal packageCalculatedWeight)
    {
        var finalWeight = packageCalculatedWeight + correctionWeight;
        // Example: 2.5 + (-4) = -1.5, which is clamped to 0, so a correction never yields a
        // negative weight.
        if (finalWeight < 0)
        {
            finalWeight = 0;
        }

        return finalWeight;
    }
}
