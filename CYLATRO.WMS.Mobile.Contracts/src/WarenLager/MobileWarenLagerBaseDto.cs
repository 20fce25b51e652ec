/*
 * Serves as the base warehouse data, a key and a name; MobileWarenLagerDto extends it.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager;

[Serializable]
public class MobileWarenLagerBaseDto
{
	[DataMember]
	public WarenlagerKey WarenlagerKey { get; set; }

	[DataMember]
	public string Name { get; set; }
}
