/*
 * Links a serial number to the stock article key and the warehouse place key where it is held.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;

public class MobileSeriennummerDto
{
    [DataMember]
    public string Nummer { get; set; }

    [DataMember]
    public LagerArtikelKey LagerArtikelKey { get; set; }

    [DataMember]
    public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }
}
