using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kBild column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kBild: {kBild}")]
[DataContract(Name = nameof(BildKey))]
public class BildKey : IdentityKeyBase<BildKey>
{
	public BildKey(int kBild)
	{
		this.kBild = kBild;
	}

	[Key]
	[DataMember(Name = nameof(kBild))]
	public int kBild { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((BildKey)obj);
	}

	public override int GetHashCode()
	{
		return kBild;
	}

	public override bool IsNew()
	{
		return kBild < 0;
	}

	public override bool Equals(BildKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kBild == other.kBild);
	}
}
