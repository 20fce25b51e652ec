using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kArtikel column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kArtikel: {kArtikel}")]
[DataContract(Name = nameof(ArtikelKey))]
public class ArtikelKey : IdentityKeyBase<ArtikelKey>
{
	public ArtikelKey(int kArtikel)
	{
		this.kArtikel = kArtikel;
	}

	[Key]
	[DataMember(Name = nameof(kArtikel))]
	public int kArtikel { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((ArtikelKey)obj);
	}

	public override int GetHashCode()
	{
		return kArtikel;
	}

	public override bool IsNew()
	{
		return kArtikel < 0;
	}

	public override bool Equals(ArtikelKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kArtikel == other.kArtikel);
	}
}
