/*
 * Mutable parts of an SSCC, which SsccNumberBuilder concatenates into the 17-digit body:
 * reservation number, base number and serial reference.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

internal class SerialShippingContainerCode : ISerialShippingContainerCode
{
    public int ReservationNumber { get; set; }

    public string BaseNumber { get; set; } = string.Empty;

    public string SerialReference { get; set; } = string.Empty;
}
