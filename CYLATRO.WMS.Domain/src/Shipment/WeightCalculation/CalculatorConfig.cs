/*
 * Holds the settings read by the weight operations and by the service's final step. A fixed or
 * minimum shipping value counts as set only when it is above 0, so 0 or a negative value switches
 * it off.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation;

public class CalculatorConfig : ICalculatorConfig
{
    public decimal AdditionalWeight { get; set; }

    public WeightObligation WeightObligation { get; set; }

    public decimal FixedShippingValue { get; set; }

    public decimal MinShippingValue { get; set; }

    public decimal CustomWeight { get; set; }

    public decimal CorrectionWeight { get; set; }

    public bool HasFixedShippingValue => this.FixedShippingValue > 0.0M;

    public bool HasMinShippingValue => this.MinShippingValue > 0.0M;

    public CylatroShippingLabelsWeightCalculationMode CylatroShippingLabelsWeightCalculationMode { get; set; }
}
