/*
 * Identifies one kLieferscheinPos row by its integer. Two keys are equal when they are the same
 * object or share a non-negative number, and the hash code is the number itself.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kLieferscheinPos column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kLieferscheinPos: {kLieferscheinPos}")]
[DataContract(Name = nameof(LieferscheinPosKey))]
public class LieferscheinPosKey : IdentityKeyBase<LieferscheinPosKey>
{
	public LieferscheinPosKey(int kLieferscheinPos)
	{
		this.kLieferscheinPos = kLieferscheinPos;
	}

	[Key]
	[DataMember(Name = nameof(kLieferscheinPos))]
	public int kLieferscheinPos { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((LieferscheinPosKey)obj);
	}

	public override int GetHashCode()
	{
		return kLieferscheinPos;
	}

	public override bool IsNew()
	{
		return kLieferscheinPos < 0;
	}

	public override bool Equals(LieferscheinPosKey other)
	{
		if (other is null)
		{
			return false;
		}

		// Example: keys built with 7 and 7 are equal, while separate keys built with -1 and -1 are
		// not, since an unstored key matches only its own reference.
		return ReferenceEquals(this, other) || (!IsNew() && kLieferscheinPos == other.kLieferscheinPos);
	}
}
