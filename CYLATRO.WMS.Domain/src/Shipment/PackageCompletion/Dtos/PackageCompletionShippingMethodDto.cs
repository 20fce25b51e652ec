/*
 * Shipping method data: a name, a weight obligation and a method key. The name starts empty and
 * the key starts as a new VersandartKey.
 */
namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

public class PackageCompletionShippingMethodDto : global::CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.IShippingMethod
{
    public string Name { get; set; } = string.Empty;

    public global::CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain.WeightObligation WeightObligation { get; set; }

    public global::CYLATRO.Data.Contracts.Keys.VersandartKey ShippingMethodKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.VersandartKey();
}
