/*
 * Result of a subset split, echoing dimension, value and target quantity and adding a display
 * name, the remaining value, the full measurement unit and whether the rest was booked out.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileSubsetSplitSuccessfullDto
{
    [DataMember]
    public DimensionKey DimensionKey { get; set; }

    [DataMember]
    public string DisplayName { get; set; }

    [DataMember]
    public decimal Value { get; set; }

    [DataMember]
    public int TargetQuantity { get; set; }

    /// <summary>
    /// Reported next to Value, so the client sees both the split value and what remains.
    /// </summary>
    [DataMember]
    public decimal RestValue { get; set; }

    [DataMember]
    public MobileArtikelSubsetMeasurementUnitDto MeasurementUnit { get; set; }

    [DataMember]
    public bool StockedOutRest { get; set; }
}
