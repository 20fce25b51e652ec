using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kLieferant column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kLieferant: {kLieferant}")]
[DataContract(Name = nameof(LieferantKey))]
public class LieferantKey : IdentityKeyBase<LieferantKey>
{
	public LieferantKey(int kLieferant)
	{
		this.kLieferant = kLieferant;
	}

	[Key]
	[DataMember(Name = nameof(kLieferant))]
	public int kLieferant { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((LieferantKey)obj);
	}

	public override int GetHashCode()
	{
		return kLieferant;
	}

	public override bool IsNew()
	{
		return kLieferant < 0;
	}

	public override bool Equals(LieferantKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kLieferant == other.kLieferant);
	}
}
