using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kRmGrund column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kRmGrund: {kRmGrund}")]
[DataContract(Name = nameof(RetoureGrundKey))]
public class RetoureGrundKey : IdentityKeyBase<RetoureGrundKey>
{
	public RetoureGrundKey(int kRmGrund)
	{
		this.kRmGrund = kRmGrund;
	}

	[Key]
	[DataMember(Name = nameof(kRmGrund))]
	public int kRmGrund { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((RetoureGrundKey)obj);
	}

	public override int GetHashCode()
	{
		return kRmGrund;
	}

	public override bool IsNew()
	{
		return kRmGrund < 0;
	}

	public override bool Equals(RetoureGrundKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kRmGrund == other.kRmGrund);
	}
}
