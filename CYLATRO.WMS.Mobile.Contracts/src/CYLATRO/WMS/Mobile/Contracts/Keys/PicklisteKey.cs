using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kPickliste column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kPickliste: {kPickliste}")]
[DataContract(Name = nameof(PicklisteKey))]
public class PicklisteKey : IdentityKeyBase<PicklisteKey>
{
	public PicklisteKey(int kPickliste)
	{
		this.kPickliste = kPickliste;
	}

	[Key]
	[DataMember(Name = nameof(kPickliste))]
	public int kPickliste { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((PicklisteKey)obj);
	}

	public override int GetHashCode()
	{
		return kPickliste;
	}

	public override bool IsNew()
	{
		return kPickliste < 0;
	}

	public override bool Equals(PicklisteKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kPickliste == other.kPickliste);
	}
}
