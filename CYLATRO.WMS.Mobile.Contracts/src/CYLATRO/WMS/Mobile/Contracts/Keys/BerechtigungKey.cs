/*
 * Holds one int kBerechtigung as a key whose equality rests on the number once stored. Two keys
 * built from -3 stay unequal unless they are the same instance, though both hash to -3.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kBerechtigung column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kBerechtigung: {kBerechtigung}")]
[DataContract(Name = nameof(BerechtigungKey))]
public class BerechtigungKey : IdentityKeyBase<BerechtigungKey>
{
	public BerechtigungKey(int kBerechtigung)
	{
		this.kBerechtigung = kBerechtigung;
	}

	[Key]
	[DataMember(Name = nameof(kBerechtigung))]
	public int kBerechtigung { get; internal set; }

	/// <summary>
	/// GetType must match exactly, so an instance of a derived type never equals a base-type key
	/// through this overload.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((BerechtigungKey)obj);
	}

	public override int GetHashCode()
	{
		return kBerechtigung;
	}

	public override bool IsNew()
	{
		return kBerechtigung < 0;
	}

	public override bool Equals(BerechtigungKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kBerechtigung == other.kBerechtigung);
	}
}
