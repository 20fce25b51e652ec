/*
 * Describes one return reason by key, colour string and name.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;

public class MobileRetoureGrundDto
{
	[DataMember]
	public RetoureGrundKey RetoureGrundKey { get; set; }

	/// <summary>
	/// Color is a plain string; the class does not check its format.
	/// </summary>
	[DataMember]
	public string Color { get; set; }

	[DataMember]
	public string Name { get; set; }
}
