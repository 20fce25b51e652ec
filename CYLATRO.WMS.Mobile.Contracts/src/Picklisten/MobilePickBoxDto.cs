/*
 * Extends MobileBoxPlatzDto with the order tied to a pick box: the quantity for that order, the
 * order key and number, a numeric status and the warehouse place key.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobilePickBoxDto : MobileBoxPlatzDto
{
    [DataMember]
    public decimal AuftragMenge { get; set; }

    [DataMember]
    public VerkaufAuftragKey AuftragKey { get; set; }

    [DataMember]
    public string AuftragNr { get; set; }

    /// <summary>
    /// Kept as a raw int; the meaning of each value is defined outside this type.
    /// </summary>
    [DataMember]
    public int Status { get; set; }

    [DataMember]
    public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }
}
