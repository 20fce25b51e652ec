/*
 * Defines the core data of a warehouse place (key, warehouse, name, status, type), which every
 * other place DTO here extends. AssignValuesFromObject is the copy hook: subclasses that override
 * it call it first and then add their own fields, while subclasses that do not override it get
 * only these five fields copied.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;

public class MobileWarenLagerPlatzDto
{
	/// <summary>
	/// The members have the implicit values 0 to 4 in declaration order; inserting or reordering
	/// them changes stored or sent numbers.
	/// </summary>
	public enum WarenLagerPlatzStatus
	{
		LagerplatzActive,

		LagerplatzGespert,

		LagerplatzInventurGespert,

		LagerplatzInactive,

		LagerplatzDelete
	}

	[DataMember]
	public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

	[DataMember]
	public WarenlagerKey WarenlagerKey { get; set; }

	[DataMember]
	public string Name { get; set; }

	[DataMember]
	public WarenLagerPlatzStatus Status { get; set; }

	[DataMember]
	public WarenlagerPlatzTyp Typ { get; set; }

	/// <summary>
	/// Reads the argument without a null check, so null throws NullReferenceException. Copying from
	/// a subclass instance still transfers only these five fields.
	/// </summary>
	public virtual void AssignValuesFromObject(MobileWarenLagerPlatzDto zustand)
	{
		WarenLagerPlatzKey = zustand.WarenLagerPlatzKey;
		WarenlagerKey = zustand.WarenlagerKey;
		Name = zustand.Name;
		Status = zustand.Status;
		Typ = zustand.Typ;
	}
}
