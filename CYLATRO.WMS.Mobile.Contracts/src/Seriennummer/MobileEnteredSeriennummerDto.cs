/*
 * Carries a serial number as entered on the device, together with the previous number it replaces.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;

public class MobileEnteredSeriennummerDto
{
    [DataMember]
    public string Nummer { get; set; }

    [DataMember]
    public string OldNummer { get; set; }
}
