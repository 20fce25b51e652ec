/*
 * Summarises one picking cart for the mobile client: its warehouse place key and name, counts of
 * free and occupied boxes, a status, a colour and a pair of article totals.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobileKommissionierwagenDto
{
    [DataMember]
    public WarenLagerPlatzKey KommissionierwagenKey { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public int FreieBoxen { get; set; }

    [DataMember]
    public int BelegteBoxen { get; set; }

    /// <summary>
    /// Typed with the status type nested in MobileWarenLagerPlatzDto, so cart and warehouse place
    /// share one set of status values.
    /// </summary>
    public MobileWarenLagerPlatzDto.WarenLagerPlatzStatus Status { get; set; }

    [DataMember]
    public string Color { get; set; }

    /// <summary>
    /// Read together with ArtikelMengeGepickt; the pair gives total and picked quantity for the
    /// cart.
    /// </summary>
    [DataMember]
    public decimal ArtikelMenge { get; set; }

    [DataMember]
    public decimal ArtikelMengeGepickt { get; set; }
}
