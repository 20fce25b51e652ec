/*
 * Carries two lists of MobilePicklisteDto, one under Offen and one under BoxenFertig, in a single
 * mobile response.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobileAllPicklisteDto
{
    [DataMember]
    public List<MobilePicklisteDto> Offen { get; set; }

    [DataMember]
    public List<MobilePicklisteDto> BoxenFertig { get; set; }
}
