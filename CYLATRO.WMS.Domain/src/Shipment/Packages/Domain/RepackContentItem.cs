/*
 * Pairs a position, content type and item number with a quantity; position and type are fixed at
 * construction, while quantity and item number stay settable.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class RepackContentItem : IRepackContentItem
{
    public RepackContentItem(int posId, decimal quantity, ContentType type, string itemNumber)
    {
        PosId = posId;
        Quantity = quantity;
        Type = type;
        ItemNumber = itemNumber;
    }

    /// <inheritdoc />
    public int PosId { get; }

    /// <inheritdoc />
    public decimal Quantity { get; set; }

    /// <inheritdoc />
    public ContentType Type { get; }

    public string ItemNumber { get; set; }
}
