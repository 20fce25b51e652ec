/*
 * Request to split one subset of an article: dimension, value, target quantity, measurement unit,
 * article key, subset number and a flag that asks for the rest to be booked out.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileSubsetSplitDto
{
    [DataMember]
    public DimensionKey DimensionKey { get; set; }

    [DataMember]
    public decimal Value { get; set; }

    [DataMember]
    public int TargetQuantity { get; set; }

    [DataMember]
    public MassEinheitKey MeasurementUnitKey { get; set; }

    [DataMember]
    public ArtikelKey ArtikelKey { get; set; }

    [DataMember]
    public string SubsetNumber { get; set; }

    /// <summary>
    /// Answered by StockedOutRest in MobileSubsetSplitSuccessfullDto.
    /// </summary>
    [DataMember]
    public bool StockOutRest { get; set; }
}
