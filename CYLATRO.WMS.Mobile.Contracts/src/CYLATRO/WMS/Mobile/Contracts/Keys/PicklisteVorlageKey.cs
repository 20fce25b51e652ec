/*
 * Wraps kPicklisteVorlage in a key object for serialization and comparison. Equals(object) checks
 * the exact type, then hands over to the typed Equals, which uses IsNew to choose between identity
 * and value comparison.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kPicklisteVorlage column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kPicklisteVorlage: {kPicklisteVorlage}")]
[DataContract(Name = nameof(PicklisteVorlageKey))]
public class PicklisteVorlageKey : IdentityKeyBase<PicklisteVorlageKey>
{
	public PicklisteVorlageKey(int kPicklisteVorlage)
	{
		this.kPicklisteVorlage = kPicklisteVorlage;
	}

	[Key]
	[DataMember(Name = nameof(kPicklisteVorlage))]
	public int kPicklisteVorlage { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((PicklisteVorlageKey)obj);
	}

	public override int GetHashCode()
	{
		return kPicklisteVorlage;
	}

	public override bool IsNew()
	{
		return kPicklisteVorlage < 0;
	}

	public override bool Equals(PicklisteVorlageKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kPicklisteVorlage == other.kPicklisteVorlage);
	}
}
