/*
 * Keeps one int kLieferAvisPaket as a serializable key. Equality and hashing both use that number,
 * except that negative keys are equal only to themselves.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kLieferAvisPaket column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kLieferAvisPaket: {kLieferAvisPaket}")]
[DataContract(Name = nameof(LieferAvisPaketKey))]
public class LieferAvisPaketKey : IdentityKeyBase<LieferAvisPaketKey>
{
	public LieferAvisPaketKey(int kLieferAvisPaket)
	{
		this.kLieferAvisPaket = kLieferAvisPaket;
	}

	/// <summary>
	/// The setter is internal, so code outside the assembly sets the value through the constructor
	/// or through data-contract deserialization.
	/// </summary>
	[Key]
	[DataMember(Name = nameof(kLieferAvisPaket))]
	public int kLieferAvisPaket { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((LieferAvisPaketKey)obj);
	}

	public override int GetHashCode()
	{
		return kLieferAvisPaket;
	}

	/// <summary>
	/// Zero counts as stored, so LieferAvisPaketKey(0) equals another LieferAvisPaketKey(0).
	/// </summary>
	public override bool IsNew()
	{
		return kLieferAvisPaket < 0;
	}

	public override bool Equals(LieferAvisPaketKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kLieferAvisPaket == other.kLieferAvisPaket);
	}
}
