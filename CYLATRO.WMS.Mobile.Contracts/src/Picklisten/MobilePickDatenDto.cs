/*
 * Bundles everything the mobile client needs while picking one pick list: its key and number, the
 * positions, planned and picked totals, order count and boxes. It also carries optional results of
 * box swapping and repacking, the next place to visit, best-before settings, the user working on
 * the list and an inventory place key.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten;

public class MobilePickDatenDto
{
    [DataMember]
    public PicklisteKey PicklisteKey { get; set; }

    [DataMember]
    public string PicklisteNr { get; set; }

    [DataMember]
    public List<MobilePicklistenPosDto> PicklistenPositionen { get; set; }

    /// <summary>
    /// Marked obsolete with the error flag false, so code still using it compiles with only a
    /// warning; new code fills PicklistenPositionen instead.
    /// </summary>
    [DataMember]
    [Obsolete("PicklistenPos is obsolete. Use PicklistenPositionen instead.", false)]
    public MobilePicklistenPosDto PicklistenPos { get; set; }

    /// <summary>
    /// Read together with PicklistenPickedMenge; the difference between the two is the quantity
    /// still to pick.
    /// </summary>
    [DataMember]
    public decimal PicklistenMenge { get; set; }

    [DataMember]
    public decimal PicklistenPickedMenge { get; set; }

    [DataMember]
    public int AnzahlBestellungen { get; set; }

    [DataMember]
    public List<MobileBoxPlatzDto> Boxen { get; set; }

    [DataMember]
    public MobileBoxenTauschenResultDto BoxenTauschenResult { get; set; }

    [DataMember]
    public MobileBoxPlatzUmlagernDto BoxenUmpacken { get; set; }

    [DataMember]
    public string NextLagerPlatzName { get; set; }

    /// <summary>
    /// Carried with VorlageMhdAuchAngelaufen as a pair of best-before settings sent with the pick
    /// data.
    /// </summary>
    [DataMember]
    public int VorlageMhdMinHaltbar { get; set; }

    [DataMember]
    public bool VorlageMhdAuchAngelaufen { get; set; }

    [DataMember]
    public BenutzerKey ActiveUserKey { get; set; }

    [DataMember]
    public string ActiveUserName { get; set; }

    [DataMember]
    public WarenLagerPlatzKey InventurCreated { get; set; }
}
