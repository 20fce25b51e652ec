/*
 * Returns the place booked, the resulting quantity and piece count, and whether a permanent
 * inventory can follow.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobilePlatzWarenBuchungSuccessfullDto
{
	[DataMember]
	public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

	/// <summary>
	/// Menge and Stueckzahl are separate decimals with no rule in the class linking them.
	/// </summary>
	[DataMember]
	public decimal Menge { get; set; }

	[DataMember]
	public decimal Stueckzahl { get; set; }

	[DataMember]
	public bool PermanentInventurPossible { get; set; }
}
