/*
 * Describes one box-filling position: a quantity for the box, the article with its stock info, its
 * storage entries with factors, batch and best-before data, the unit and the target box place.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobileBoxenFuellenPosDto
{
    [DataMember]
    public decimal MengeInBox { get; set; }

    [DataMember]
    public MobileArtikelWithLagerbestandInfoDto Artikel { get; set; }

    [DataMember]
    public List<MobileArtikelSpeicherMitFaktorDto> ArtikelSpeicherList { get; set; }

    /// <summary>
    /// A non-nullable DateTime, so a sender that never sets it transmits DateTime.MinValue.
    /// </summary>
    [DataMember]
    public DateTime Mhd { get; set; }

    [DataMember]
    public string Charge { get; set; }

    [DataMember]
    public string Einheit { get; set; }

    [DataMember]
    public MobilePickBoxDto BoxPlatz { get; set; }
}
