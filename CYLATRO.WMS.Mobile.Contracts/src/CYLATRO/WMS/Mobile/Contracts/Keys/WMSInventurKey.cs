using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kInventur column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kInventur: {kInventur}")]
[DataContract(Name = nameof(WMSInventurKey))]
public class WMSInventurKey : IdentityKeyBase<WMSInventurKey>
{
	public WMSInventurKey(int kInventur)
	{
		this.kInventur = kInventur;
	}

	[Key]
	[DataMember(Name = nameof(kInventur))]
	public int kInventur { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((WMSInventurKey)obj);
	}

	public override int GetHashCode()
	{
		return kInventur;
	}

	public override bool IsNew()
	{
		return kInventur < 0;
	}

	public override bool Equals(WMSInventurKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kInventur == other.kInventur);
	}
}
