using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kDimension column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kDimension: {kDimension}")]
[DataContract(Name = nameof(DimensionKey))]
public class DimensionKey : IdentityKeyBase<DimensionKey>
{
	public DimensionKey(int kDimension)
	{
		this.kDimension = kDimension;
	}

	[Key]
	[DataMember(Name = nameof(kDimension))]
	public int kDimension { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((DimensionKey)obj);
	}

	public override int GetHashCode()
	{
		return kDimension;
	}

	public override bool IsNew()
	{
		return kDimension < 0;
	}

	public override bool Equals(DimensionKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kDimension == other.kDimension);
	}
}
