using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Key-object representing a category node that can either be a so-called Warengruppe or a Hersteller.
/// </summary>
/// <remarks>
/// <para><strong>Key coverage:</strong></para>
/// <para>
///     The kKategorie is a unique identifier of an object in CYLATRO-WaWi, and plays the role of a primary key in the
///     DB. Upon insertion, CYLATRO-WaWi assigns a kKategorie to the newly inserted object.
/// </para>
/// <para>
///     The <see cref="KategorieKey" /> class wraps this functionality to the caller and handles all cases for new instances
///     To cover the case of a virtual root-node -2147483648 is being used, which is a node that may contain several
///     children, but the virtual root may never be stored into DB.
///     Another special case is 0, as this is the WaWi-Wurzel, or simply put the database column kKategorie in table tKategorie that may
///     consist
///     of zero as the root-element.
/// </para>
/// <para>
///     In addition, it supplies methods and properties related to this context, so the consumer (mostly a WaWi-command)[ /
///     plugin or job)
///     does not have to deal with details on key creation, and does not have to ensure that it is using negative
///     kKategorieKey-values stored in DB, but newly created objects need to be inserted into DB first to let WaWi return
///     a
///     valid positive kKategorieKey.
/// </para>
/// </remarks>
[Serializable]
[DataContract(Name = "KategorieKey")]
public class KategorieKey : IdentityKeyBase<KategorieKey>
{
	/// <summary>
	/// This is the tKategorie key (field kKategorie) for the WaWi-Wurzel.
	/// </summary>
	public static readonly KategorieKey WawiWurzelKategorie = new(0);

	/// <summary>
	/// This is not a real kKategorie-value, as it is neither a Hersteller nor a Warengruppe, but it is a virtual root
	/// node to build a flexible very node structure.
	/// The -2147483648 is usually represented by a tree item as it can have several childs.
	/// </summary>
	public static readonly KategorieKey KategorieBaumWurzel = new(int.MinValue);

	/// <summary>
	/// The default constructor uses -1, so a new instance counts as unsaved.
	/// </summary>
	public KategorieKey() : this(-1)
	{
	}

	public KategorieKey(int kKategorie)
	{
		this.kKategorie = kKategorie;
	}

	private KategorieKey(KategorieKey kategorieKey)
		: this(kategorieKey.kKategorie)
	{
	}

	[Key]
	[DataMember(Name = "kKategorie")]
	public int kKategorie { get; internal set; }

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

		return Equals((KategorieKey)obj);
	}

	public override int GetHashCode()
	{
		return kKategorie;
	}

	/// <summary>
	/// int.MinValue, the virtual tree root, is also new here, so it is never equal to another key
	/// and is not treated as stored. Zero, the WaWi-Wurzel, counts as stored.
	/// </summary>
	public override bool IsNew() => kKategorie <= -1;

	public override bool Equals(KategorieKey other)
	{
		if (other == null)
		{
			return false;
		}

		if (ReferenceEquals(this, other))
		{
			return true;
		}

		// Unsaved keys compare equal only by reference, so two new categories with the same
		// negative value stay distinct.
		return !IsNew() && kKategorie == other.kKategorie;
	}

	/// <summary>
	/// The clone gets the same key value in a new instance. If the key is new, the clone is not
	/// equal to the original.
	/// </summary>
	public KategorieKey DeepClone()
		=> new(this);
}
