/*
 * Carries one Berechtigung (key, name and description) as a data contract with fixed member names,
 * plus a copy constructor that DeepClone uses. Because the names come from nameof, renaming a
 * property also renames its serialized member.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

[DataContract(Name = "BerechtigungDto")]
public class BerechtigungDto
{
	public BerechtigungDto()
	{
	}

	/// <summary>
	/// Copies all three properties one by one, so a null argument throws NullReferenceException.
	/// </summary>
	public BerechtigungDto(BerechtigungDto berechtigungDto)
	{
		BerechtigungKey = berechtigungDto.BerechtigungKey;
		Beschreibung = berechtigungDto.Beschreibung;
		Name = berechtigungDto.Name;
	}

	[DataMember(Name = nameof(BerechtigungKey))]
	public BerechtigungKey BerechtigungKey { get; set; }

	[DataMember(Name = nameof(Name))]
	public string Name { get; set; }

	[DataMember(Name = nameof(Beschreibung))]
	public string Beschreibung { get; set; }

	/// <summary>
	/// A new property must also be copied in the copy constructor, or clones will leave it at its
	/// default.
	/// </summary>
	public BerechtigungDto DeepClone()
	{
		return new BerechtigungDto(this);
	}
}
