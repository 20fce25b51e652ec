/*
 * Holds the core data of an item condition: key, colour, name and stock-keeping flag.
 * AssignValuesFromObject copies these four values, and MobileZustandAllInfoDto overrides it to add
 * its own fields after calling this one.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;

public class MobileZustandDto
{
	[DataMember]
	public ZustandKey ZustandKey { get; set; }

	[DataMember]
	public string Color { get; set; }

	[DataMember]
	public string Name { get; set; }

	[DataMember]
	public bool IsBestandsfuehrung { get; set; }

	/// <summary>
	/// No null check; a null argument throws NullReferenceException at the first read.
	/// </summary>
	public virtual void AssignValuesFromObject(MobileZustandDto zustand)
	{
		ZustandKey = zustand.ZustandKey;
		Color = zustand.Color;
		Name = zustand.Name;
		IsBestandsfuehrung = zustand.IsBestandsfuehrung;
	}
}
