/*
 * Mutable holder of an item's length, width and height as decimals.
 */
namespace CYLATRO.WMS.Domain.Shipment.Freight;

public class ItemDimensionModel
    : global::CYLATRO.WMS.Domain.Contracts.Shipment.Freight.IItemDimension
{
    public decimal Length { get; set; }

    public decimal Width { get; set; }

    public decimal Height { get; set; }
}
