/*
 * Wraps one int kArtikelZustand as a key that compares by value once stored and by reference
 * identity while new. The hash is the raw int, so ArtikelZustandKey(5) and a second
 * ArtikelZustandKey(5) are equal and both hash to 5.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kArtikelZustand column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kArtikelZustand: {kArtikelZustand}")]
[DataContract(Name = nameof(ArtikelZustandKey))]
public class ArtikelZustandKey : IdentityKeyBase<ArtikelZustandKey>
{
	public ArtikelZustandKey(int kArtikelZustand)
	{
		this.kArtikelZustand = kArtikelZustand;
	}

	[Key]
	[DataMember(Name = nameof(kArtikelZustand))]
	public int kArtikelZustand { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((ArtikelZustandKey)obj);
	}

	public override int GetHashCode()
	{
		return kArtikelZustand;
	}

	/// <summary>
	/// Zero is not new, since only values below zero count, so ArtikelZustandKey(0) compares by
	/// value.
	/// </summary>
	public override bool IsNew()
	{
		return kArtikelZustand < 0;
	}

	public override bool Equals(ArtikelZustandKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kArtikelZustand == other.kArtikelZustand);
	}
}
