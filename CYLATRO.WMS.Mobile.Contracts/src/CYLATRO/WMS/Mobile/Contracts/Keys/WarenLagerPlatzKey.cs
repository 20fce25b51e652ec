/*
 * Turns a kWarenLagerPlatz value into a key object whose two Equals overloads, GetHashCode and
 * IsNew all read that one property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kWarenLagerPlatz column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kWarenLagerPlatz: {kWarenLagerPlatz}")]
[DataContract(Name = nameof(WarenLagerPlatzKey))]
public class WarenLagerPlatzKey : IdentityKeyBase<WarenLagerPlatzKey>
{
	public WarenLagerPlatzKey(int kWarenLagerPlatz)
	{
		this.kWarenLagerPlatz = kWarenLagerPlatz;
	}

	[Key]
	[DataMember(Name = nameof(kWarenLagerPlatz))]
	public int kWarenLagerPlatz { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((WarenLagerPlatzKey)obj);
	}

	public override int GetHashCode()
	{
		return kWarenLagerPlatz;
	}

	public override bool IsNew()
	{
		return kWarenLagerPlatz < 0;
	}

	public override bool Equals(WarenLagerPlatzKey other)
	{
		if (other is null)
		{
			return false;
		}

		// Example: two separate keys with 40 are equal and hash alike. Two separate keys with -2
		// hash alike but are unequal, so a HashSet keeps both.
		return ReferenceEquals(this, other) || (!IsNew() && kWarenLagerPlatz == other.kWarenLagerPlatz);
	}
}
