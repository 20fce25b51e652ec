using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kBoxPlatz column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kBoxPlatz: {kBoxPlatz}")]
[DataContract(Name = nameof(BoxPlatzKey))]
public class BoxPlatzKey : IdentityKeyBase<BoxPlatzKey>
{
	public BoxPlatzKey(int kBoxPlatz)
	{
		this.kBoxPlatz = kBoxPlatz;
	}

	[Key]
	[DataMember(Name = nameof(kBoxPlatz))]
	public int kBoxPlatz { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((BoxPlatzKey)obj);
	}

	public override int GetHashCode()
	{
		return kBoxPlatz;
	}

	public override bool IsNew()
	{
		return kBoxPlatz < 0;
	}

	public override bool Equals(BoxPlatzKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kBoxPlatz == other.kBoxPlatz);
	}
}
