/*
 * Key type for kRMStatus, in which one integer drives hashing, equality and the test for an
 * unstored instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kRMStatus column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kRMStatus: {kRMStatus}")]
[DataContract(Name = nameof(RetoureStatusKey))]
public class RetoureStatusKey : IdentityKeyBase<RetoureStatusKey>
{
	public RetoureStatusKey(int kRMStatus)
	{
		this.kRMStatus = kRMStatus;
	}

	[Key]
	[DataMember(Name = nameof(kRMStatus))]
	public int kRMStatus { get; internal set; }

	public override bool Equals(object obj)
	{
		// The null check and the exact GetType comparison run before the cast. Passing null or
		// another key type, even one holding the same number, therefore yields false instead of
		// throwing.
		return obj != null && obj.GetType() == GetType() && Equals((RetoureStatusKey)obj);
	}

	public override int GetHashCode()
	{
		return kRMStatus;
	}

	public override bool IsNew()
	{
		return kRMStatus < 0;
	}

	public override bool Equals(RetoureStatusKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kRMStatus == other.kRMStatus);
	}
}
