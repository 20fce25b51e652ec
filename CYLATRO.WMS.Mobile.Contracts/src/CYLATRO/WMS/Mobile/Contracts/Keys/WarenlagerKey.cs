/*
 * Key wrapper for kWarenlager that compares stored keys by number and keeps every unstored
 * (negative) instance distinct.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kWarenlager column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kWarenlager: {kWarenlager}")]
[DataContract(Name = nameof(WarenlagerKey))]
public class WarenlagerKey : IdentityKeyBase<WarenlagerKey>
{
	public WarenlagerKey(int kWarenlager)
	{
		this.kWarenlager = kWarenlager;
	}

	[Key]
	[DataMember(Name = nameof(kWarenlager))]
	public int kWarenlager { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((WarenlagerKey)obj);
	}

	public override int GetHashCode()
	{
		// Using the number as the hash keeps equal keys in the same bucket. The identity rule for
		// negative values still fits this, because equal keys always share one number.
		return kWarenlager;
	}

	public override bool IsNew()
	{
		return kWarenlager < 0;
	}

	public override bool Equals(WarenlagerKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kWarenlager == other.kWarenlager);
	}
}
