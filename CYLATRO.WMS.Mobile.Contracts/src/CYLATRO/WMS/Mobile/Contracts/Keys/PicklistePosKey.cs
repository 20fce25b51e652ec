/*
 * Key for a kPicklistePos value, serialized under its own property name. Stored keys compare by
 * number, new (negative) keys only by identity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kPicklistePos column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kPicklistePos: {kPicklistePos}")]
[DataContract(Name = nameof(PicklistePosKey))]
public class PicklistePosKey : IdentityKeyBase<PicklistePosKey>
{
	public PicklistePosKey(int kPicklistePos)
	{
		this.kPicklistePos = kPicklistePos;
	}

	[Key]
	[DataMember(Name = nameof(kPicklistePos))]
	public int kPicklistePos { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((PicklistePosKey)obj);
	}

	public override int GetHashCode()
	{
		return kPicklistePos;
	}

	public override bool IsNew()
	{
		// Zero counts as stored: only values from -1 downward are new, so a key of 0 compares by
		// number like any positive one.
		return kPicklistePos < 0;
	}

	public override bool Equals(PicklistePosKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kPicklistePos == other.kPicklistePos);
	}
}
