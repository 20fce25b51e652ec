/*
 * Carries the kLagerBereich integer as a serializable, debugger-readable key. Equality treats
 * non-negative values by number and negative ones by reference, and the hash code is the number
 * unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kLagerBereich column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kLagerBereich: {kLagerBereich}")]
[DataContract(Name = nameof(WarenLagerBereichKey))]
public class WarenLagerBereichKey : IdentityKeyBase<WarenLagerBereichKey>
{
	public WarenLagerBereichKey(int kLagerBereich)
	{
		// Any int is accepted, and its sign alone decides whether the key behaves as stored or
		// new.
		this.kLagerBereich = kLagerBereich;
	}

	[Key]
	[DataMember(Name = nameof(kLagerBereich))]
	public int kLagerBereich { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((WarenLagerBereichKey)obj);
	}

	public override int GetHashCode()
	{
		return kLagerBereich;
	}

	public override bool IsNew()
	{
		return kLagerBereich < 0;
	}

	public override bool Equals(WarenLagerBereichKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kLagerBereich == other.kLagerBereich);
	}
}
