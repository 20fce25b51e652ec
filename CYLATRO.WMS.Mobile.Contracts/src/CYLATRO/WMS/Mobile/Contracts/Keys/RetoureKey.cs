using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kRmRetoure column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kRmRetoure: {kRmRetoure}")]
[DataContract(Name = nameof(RetoureKey))]
public class RetoureKey : IdentityKeyBase<RetoureKey>
{
	public RetoureKey(int kRmRetoure)
	{
		this.kRmRetoure = kRmRetoure;
	}

	[Key]
	[DataMember(Name = nameof(kRmRetoure))]
	public int kRmRetoure { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((RetoureKey)obj);
	}

	public override int GetHashCode()
	{
		return kRmRetoure;
	}

	public override bool IsNew()
	{
		return kRmRetoure < 0;
	}

	public override bool Equals(RetoureKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kRmRetoure == other.kRmRetoure);
	}
}
