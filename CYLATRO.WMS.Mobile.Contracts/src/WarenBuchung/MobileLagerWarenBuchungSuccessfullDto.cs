/*
 * Returns the warehouse key after a warehouse booking and whether a permanent inventory can
 * follow.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileLagerWarenBuchungSuccessfullDto
{
	[DataMember]
	public WarenlagerKey WarenLagerKey { get; set; }

	[DataMember]
	public bool PermanentInventurPossible { get; set; }
}
