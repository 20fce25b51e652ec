/*
 * Pairs a bill-of-materials parent identifier with the matching factor computed for it.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation;

public class BomParentFactor : IBomParentFactor
{
    public int BomParentIdentifier { get; set; }

    public decimal Factor { get; set; }
}
