/*
 * Pairs one pick list key with the box-filling positions that belong to it, each a
 * MobileBoxenFuellenPosDto.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobileBoxenFuellenDatenDto
{
    [DataMember]
    public PicklisteKey PicklisteKey { get; set; }

    [DataMember]
    public List<MobileBoxenFuellenPosDto> Positionen { get; set; }
}
