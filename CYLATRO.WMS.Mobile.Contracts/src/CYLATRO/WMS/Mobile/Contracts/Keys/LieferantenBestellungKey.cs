/*
 * Wraps the integer klieferantenBestellung as a serializable key. Stored (non-negative) keys
 * compare by number and unstored (negative) ones only by reference; both Equals overloads,
 * GetHashCode and IsNew read that one integer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the klieferantenBestellung column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("klieferantenBestellung: {klieferantenBestellung}")]
[DataContract(Name = nameof(LieferantenBestellungKey))]
public class LieferantenBestellungKey : IdentityKeyBase<LieferantenBestellungKey>
{
	public LieferantenBestellungKey(int klieferantenBestellung)
	{
		this.klieferantenBestellung = klieferantenBestellung;
	}

	[Key]
	[DataMember(Name = nameof(klieferantenBestellung))]
	public int klieferantenBestellung { get; internal set; }

	public override bool Equals(object obj)
	{
		// Requires the exact same runtime type, so an instance of a derived class never equals a
		// base instance, even when both hold the same number.
		return obj != null && obj.GetType() == GetType() && Equals((LieferantenBestellungKey)obj);
	}

	public override int GetHashCode()
	{
		return klieferantenBestellung;
	}

	public override bool IsNew()
	{
		return klieferantenBestellung < 0;
	}

	public override bool Equals(LieferantenBestellungKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && klieferantenBestellung == other.klieferantenBestellung);
	}
}
