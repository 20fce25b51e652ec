/*
 * Describes a warehouse, a warehouse place or another storage kind for a transfer. LagerTyp
 * selects which kind, and the object holds both a place key and a warehouse key.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager;

public class MobileUmlagerungsWarenLagerDto
{
	[DataMember]
	public WarenLagerTyp LagerTyp { get; set; }

	[DataMember]
	public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

	[DataMember]
	public WarenlagerKey WarenLagerKey { get; set; }

	[DataMember]
	public string Beschreibung { get; set; }

	[DataMember]
	public string Kuerzel { get; set; }

	[DataMember]
	public string Name { get; set; }

	/// <summary>
	/// The members have the implicit values 0 to 3 in declaration order, so reordering or inserting
	/// members changes the numbers stored or sent.
	/// </summary>
	public enum WarenLagerTyp
	{
		StandartLager,

		WmsLager,

		WarenLagerPlatz,

		FbaLager
	}
}
