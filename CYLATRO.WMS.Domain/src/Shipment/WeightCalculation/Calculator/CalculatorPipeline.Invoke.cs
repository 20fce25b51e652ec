using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator;

internal partial class CalculatorPipeline<T, TResult>
{
    /// <summary>
    /// Runs every operation on the same input in registration order and adds up their results; each
    /// operation returns only its own share (a zero final weight where another operation decides). The
    /// correction weight is then added to the final weight, which never drops below zero.
    /// </summary>
    public IWeightResult Invoke(T data)
    {
        var result = new TResult();
        foreach (var operation in this._operationList)
        {
            var operationResult = operation.Invoke(data);
            result.CalculatedWeight += operationResult.CalculatedWeight;
            result.FinalWeight += operationResult.FinalWeight;
        }

        result.FinalWeight = this.GetFinalWeightWithCorrection(data.Config.CorrectionWeight, result.FinalWeight);
        return result;
    }
}
