/*
 * Describes one template place: its key, the storage place name and the warehouse area it belongs
 * to.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerBereich;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Vorgabe;

public class MobileVorgabeDto
{
    [DataMember]
    public VorgabePlatzKey Key { get; set; }

    [DataMember]
    public string LagerPlatzName { get; set; }

    [DataMember]
    public MobileWarenLagerBereichDto LagerBereich { get; set; }
}
