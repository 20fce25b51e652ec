using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key-object representing a great variety of firm-types, covering also all ust-/kundengruppen.
/// </summary>
/// <remarks>
/// <para><strong>Key coverage:</strong></para>
/// <para>
///     The kFirma is a unique identifier of an object in CYLATRO-WaWi, and plays the role of a primary key in the
///     DB. Upon insertion, CYLATRO-WaWi assigns a kFirma to the newly inserted object.
/// </para>
/// <para>
///     The <see cref="FirmaKey" /> class wraps this functionality to the caller and handles all cases for new instances.
///     Negative values mark instances that have not been stored yet.
/// </para>
/// <para>
///     In addition, it supplies methods and properties related to this context, so the consumer (mostly a WaWi-command)[ /
///     plugin or job)
///     does not have to deal with details on key creation, and does not have to ensure that it is using negative
///     kFirmaKey-values stored in DB, but newly created objects need to be inserted into DB first to let WaWi return a
///     valid positive kFirmaKey.
/// </para>
/// </remarks>
[Serializable]
[DebuggerDisplay("kFirma: {kFirma}")]
[DataContract(Name = "FirmaKey")]
public class FirmaKey : IdentityKeyBase<FirmaKey>
{
	/// <summary>
	/// Used for firms that cannot be deleted or touched.
	/// </summary>
	public static readonly FirmaKey GlobaleFirma = new(0);

	/// <summary>
	/// Negative values mark a firm not yet stored; the database assigns the positive key on insert.
	/// </summary>
	public FirmaKey(int kFirma)
	{
		this.kFirma = kFirma;
	}

	[Key]
	[DataMember(Name = "kFirma")]
	public int kFirma { get; internal set; }

	/// <summary>
	/// Empty uses -1, so it counts as new and never equals another key, not even another Empty
	/// instance.
	/// </summary>
	public static FirmaKey Empty { get; } = new(-1);

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		if (obj.GetType() != GetType())
		{
			return false;
		}

		return Equals((FirmaKey)obj);
	}

	/// <summary>
	/// The hash is the raw key, so equal stored keys hash the same.
	/// </summary>
	public override int GetHashCode()
	{
		return kFirma;
	}

	/// <summary>
	/// Zero is not new, so GlobaleFirma counts as a stored key.
	/// </summary>
	public override bool IsNew()
	{
		return kFirma < 0;
	}

	/// <summary>
	/// Two different instances that are both new never compare equal, even with the same negative
	/// value; only the same reference does.
	/// </summary>
	public override bool Equals(FirmaKey other)
	{
		if (other == null)
		{
			return false;
		}

		if (ReferenceEquals(this, other))
		{
			return true;
		}

		return !IsNew() && kFirma == other.kFirma;
	}
}
