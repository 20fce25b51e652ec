using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kBenutzer column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kBenutzer: {kBenutzer}")]
[DataContract(Name = nameof(BenutzerKey))]
public class BenutzerKey : IdentityKeyBase<BenutzerKey>
{
	public BenutzerKey(int kBenutzer)
	{
		this.kBenutzer = kBenutzer;
	}

	[Key]
	[DataMember(Name = nameof(kBenutzer))]
	public int kBenutzer { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((BenutzerKey)obj);
	}

	public override int GetHashCode()
	{
		return kBenutzer;
	}

	public override bool IsNew()
	{
		return kBenutzer < 0;
	}

	public override bool Equals(BenutzerKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kBenutzer == other.kBenutzer);
	}
}
