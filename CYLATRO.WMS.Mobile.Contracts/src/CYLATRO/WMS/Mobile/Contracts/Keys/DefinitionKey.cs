/*
 * Turns one int kDefinition into a key: GetHashCode returns the number itself, and Equals compares
 * numbers only for stored keys.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kDefinition column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kDefinition: {kDefinition}")]
[DataContract(Name = nameof(DefinitionKey))]
public class DefinitionKey : IdentityKeyBase<DefinitionKey>
{
	public DefinitionKey(int kDefinition)
	{
		this.kDefinition = kDefinition;
	}

	[Key]
	[DataMember(Name = nameof(kDefinition))]
	public int kDefinition { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((DefinitionKey)obj);
	}

	public override int GetHashCode()
	{
		return kDefinition;
	}

	public override bool IsNew()
	{
		return kDefinition < 0;
	}

	/// <summary>
	/// A new key, one whose value is negative, matches nothing but itself, so DefinitionKey(-1) and
	/// a second DefinitionKey(-1) are unequal. A null argument yields false before any field is
	/// read.
	/// </summary>
	public override bool Equals(DefinitionKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kDefinition == other.kDefinition);
	}
}
