/*
 * Describes one picked article placed in a shipping box: the pick list position key, the picked
 * quantity, the article with stock info, the box key and its ID, and a status given both as text
 * and as an int code.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobilePicklistenArtikelInBoxDto
{
    [DataMember]
    public PicklistePosKey PicklistePosKey { get; set; }

    [DataMember]
    public decimal PickMenge { get; set; }

    [DataMember]
    public MobileArtikelWithLagerbestandInfoDto Artikel { get; set; }

    [DataMember]
    public BoxPlatzKey VersandBoxPlatzKey { get; set; }

    [DataMember]
    public string VersandBoxId { get; set; }

    /// <summary>
    /// Status and StatusCode travel side by side, the text for display and the code for
    /// comparisons.
    /// </summary>
    [DataMember]
    public string Status { get; set; }

    [DataMember]
    public int StatusCode { get; set; }
}
