/*
 * Represents a kRmRetourePos value as a key. A non-negative number makes keys comparable by value;
 * a negative one makes each instance unique.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kRmRetourePos column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kRmRetourePos: {kRmRetourePos}")]
[DataContract(Name = nameof(RetourePosKey))]
public class RetourePosKey : IdentityKeyBase<RetourePosKey>
{
	public RetourePosKey(int kRmRetourePos)
	{
		this.kRmRetourePos = kRmRetourePos;
	}

	[Key]
	[DataMember(Name = nameof(kRmRetourePos))]
	public int kRmRetourePos { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((RetourePosKey)obj);
	}

	public override int GetHashCode()
	{
		return kRmRetourePos;
	}

	public override bool IsNew()
	{
		return kRmRetourePos < 0;
	}

	public override bool Equals(RetourePosKey other)
	{
		if (other is null)
		{
			return false;
		}

		// Only this key's sign is tested, which is enough because matching numbers share a sign.
		// So 12 against 12 is equal, while -3 against a separate -3 is not.
		return ReferenceEquals(this, other) || (!IsNew() && kRmRetourePos == other.kRmRetourePos);
	}
}
