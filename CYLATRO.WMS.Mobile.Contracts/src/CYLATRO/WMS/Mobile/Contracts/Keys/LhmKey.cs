using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.Data.Contracts.Keys;

/// <summary>
/// Key of the kLhm column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kLhm: {kLhm}")]
[DataContract(Name = nameof(LhmKey))]
public class LhmKey : IdentityKeyBase<LhmKey>
{
	public LhmKey(int kLhm)
	{
		this.kLhm = kLhm;
	}

	[Key]
	[DataMember(Name = nameof(kLhm))]
	public int kLhm { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((LhmKey)obj);
	}

	public override int GetHashCode()
	{
		return kLhm;
	}

	public override bool IsNew()
	{
		return kLhm < 0;
	}

	public override bool Equals(LhmKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kLhm == other.kLhm);
	}
}
