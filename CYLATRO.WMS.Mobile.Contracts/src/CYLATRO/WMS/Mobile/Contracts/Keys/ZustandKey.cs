using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kZustand column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kZustand: {kZustand}")]
[DataContract(Name = nameof(ZustandKey))]
public class ZustandKey : IdentityKeyBase<ZustandKey>
{
	public ZustandKey(int kZustand)
	{
		this.kZustand = kZustand;
	}

	[Key]
	[DataMember(Name = nameof(kZustand))]
	public int kZustand { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((ZustandKey)obj);
	}

	public override int GetHashCode()
	{
		return kZustand;
	}

	public override bool IsNew()
	{
		return kZustand < 0;
	}

	public override bool Equals(ZustandKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kZustand == other.kZustand);
	}
}
