/*
 * Describes one bill of materials: the parent identifier and quantity, a total weight per set, and
 * child position ids paired with each child's per-set quantity.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation;

public class BomDefinition : IBomDefinition
{
    public int BomParentIdentifier { get; set; }

    public int BomParentQuantity { get; set; }

    public decimal BomTotalWeight { get; set; }

    public IList<KeyValuePair<int, decimal>> BomChildIdQuantities { get; set; } = new List<KeyValuePair<int, decimal>>();
}
