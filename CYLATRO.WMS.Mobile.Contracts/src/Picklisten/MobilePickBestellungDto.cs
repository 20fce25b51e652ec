/*
 * Holds the short identity of one sales order shown during picking: its key, order number, company
 * and the customer's first and last name.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobilePickBestellungDto
{
    [DataMember]
    public VerkaufAuftragKey BestellungKey { get; set; }

    [DataMember]
    public string BestellNr { get; set; }

    [DataMember]
    public string Firma { get; set; }

    [DataMember]
    public string Vorname { get; set; }

    [DataMember]
    public string Nachname { get; set; }
}
