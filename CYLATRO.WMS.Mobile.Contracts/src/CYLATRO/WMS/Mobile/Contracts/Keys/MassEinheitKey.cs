/*
 * Holds the kMassEinheit integer as a data-contract key and defines equality, hashing and the
 * unstored test on that single value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kMassEinheit column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kMassEinheit: {kMassEinheit}")]
[DataContract(Name = nameof(MassEinheitKey))]
public class MassEinheitKey : IdentityKeyBase<MassEinheitKey>
{
	public MassEinheitKey(int kMassEinheit)
	{
		this.kMassEinheit = kMassEinheit;
	}

	[Key]
	[DataMember(Name = nameof(kMassEinheit))]
	public int kMassEinheit { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((MassEinheitKey)obj);
	}

	public override int GetHashCode()
	{
		// Returns the raw number. Equal keys always carry the same number, so separate new keys
		// sharing a negative value merely collide in a hash table without matching.
		return kMassEinheit;
	}

	public override bool IsNew()
	{
		return kMassEinheit < 0;
	}

	public override bool Equals(MassEinheitKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kMassEinheit == other.kMassEinheit);
	}
}
