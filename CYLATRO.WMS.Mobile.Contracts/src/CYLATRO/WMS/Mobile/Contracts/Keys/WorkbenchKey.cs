/*
 * Holds the kWorkbenchKey integer as a key. Equals(object) requires the exact runtime type and
 * defers to the typed Equals, which compares by number only once the key is stored (not negative).
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key of the kWorkbenchKey column; negative values mark instances that have not been stored yet (see <see cref="FirmaKey" />).
/// </summary>
[Serializable]
[DebuggerDisplay("kWorkbenchKey: {kWorkbenchKey}")]
[DataContract(Name = nameof(WorkbenchKey))]
public class WorkbenchKey : IdentityKeyBase<WorkbenchKey>
{
	public WorkbenchKey(int kWorkbenchKey)
	{
		this.kWorkbenchKey = kWorkbenchKey;
	}

	[Key]
	[DataMember(Name = nameof(kWorkbenchKey))]
	public int kWorkbenchKey { get; internal set; }

	public override bool Equals(object obj)
	{
		return obj != null && obj.GetType() == GetType() && Equals((WorkbenchKey)obj);
	}

	public override int GetHashCode()
	{
		return kWorkbenchKey;
	}

	public override bool IsNew()
	{
		// A key created with -1 reports new and equals only itself. A key created with 0 or more
		// compares by number.
		return kWorkbenchKey < 0;
	}

	public override bool Equals(WorkbenchKey other)
	{
		if (other is null)
		{
			return false;
		}

		return ReferenceEquals(this, other) || (!IsNew() && kWorkbenchKey == other.kWorkbenchKey);
	}
}
