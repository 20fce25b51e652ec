/*
 * Wraps the int kLagerArtikel as a key compared by number when stored and by reference while
 * negative; both Equals overloads end in the typed one.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kLagerArtikel column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kLagerArtikel: {kLagerArtikel}")]
[DataContract(Name = nameof(LagerArtikelKey))]
public class LagerArtikelKey : IdentityKeyBase<LagerArtikelKey>
{
	public LagerArtikelKey(int kLagerArtikel)
	{
		this.kLagerArtikel = kLagerArtikel;
	}

	[Key]
	[DataMember(Name = nameof(kLagerArtikel))]
	public int kLagerArtikel { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((LagerArtikelKey)obj);
	}

	/// <summary>
	/// Equal keys return the same int, and unequal new keys may share it too, which hash-based
	/// collections tolerate because Equals decides. LagerArtikelKey(12) hashes to 12.
	/// </summary>
	public override int GetHashCode()
	{
		return kLagerArtikel;
	}

	public override bool IsNew()
	{
		return kLagerArtikel < 0;
	}

	public override bool Equals(LagerArtikelKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kLagerArtikel == other.kLagerArtikel);
	}
}
