/*
 * Carries an operation's computed weight and the weight it settles on; both default to 0.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator;

public class WeightResult : IWeightResult
{
    public decimal CalculatedWeight { get; set; }

    public decimal FinalWeight { get; set; }
}
