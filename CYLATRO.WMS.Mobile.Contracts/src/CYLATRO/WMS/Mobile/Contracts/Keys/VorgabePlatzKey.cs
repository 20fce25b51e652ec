using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// VorgabePlatzKey
/// baut den Key aus kArtikel und kWarenlager
/// </summary>
[Serializable]
[DataContract(Name = nameof(VorgabePlatzKey))]
public class VorgabePlatzKey : IdentityKeyBase<VorgabePlatzKey>
{
	#region constructor

	/// <summary>
	/// Erzeugt einen leeren Key (kWarenlager = 0, kArtikel = 0)
	/// </summary>
	public VorgabePlatzKey()
		: this( 0, 0 )
	{}


	/// <summary>
	/// Erzeugt einen VorgabePlatz-Key anhand eines Artikels sowie dessen Warenlagers
	/// </summary>
	/// <param name="kWarenlager"></param>
	/// <param name="kArtikel"></param>
	public VorgabePlatzKey( int kWarenlager, int kArtikel )
	{
		// Both parts must be non-zero for the key to count as stored.
		this.kWarenlager = kWarenlager;
		this.kArtikel = kArtikel;
	}

	#endregion


	#region properties

	/// <summary>
	/// Das kWarenlager des Warenlagerplatzes
	/// </summary>
	[Key]
	[DataMember( Name = nameof( kWarenlager ) )]
	public int kWarenlager { get; protected set; }


	/// <summary>
	/// Das kArtikel des Warenlagerplatzes
	/// </summary>
	[Key]
	[DataMember( Name = nameof( kArtikel ) )]
	public int kArtikel { get; protected set; }

	#endregion


	#region methods


	/// <inheritdoc />
	public override bool Equals( object obj )
	{
		if ( obj == null )
		{
			return false;
		}

		if ( ReferenceEquals( this, obj ) )
		{
			return true;
		}

		// Requires an exact runtime type match, so a subclass instance never equals a base
		// instance.
		return obj.GetType() == GetType() && Equals( ( VorgabePlatzKey )obj );
	}


	/// <inheritdoc />
	public override int GetHashCode()
	{
		// Multiplication binds tighter than XOR. For example, with kWarenlager 2 and kArtikel 5
		// this gives 794 ^ 5 = 799. Overflow wraps in an unchecked context.
		return kWarenlager * 397 ^ kArtikel;
	}


	/// <inheritdoc />
	public override bool IsNew()
	{
		// Either part being zero makes the whole key new. Negative values do not, unlike
		// VerkaufAuftragKey.
		return kWarenlager == 0 || kArtikel == 0;
	}


	/// <inheritdoc />
	public override bool Equals( VorgabePlatzKey other )
	{
		if ( other is null )
		{
			return false;
		}

		if ( ReferenceEquals( this, other ) )
		{
			return true;
		}

		// Unsaved keys compare equal only to the same instance, so they never merge in sets or
		// dictionaries.
		return !IsNew() && kWarenlager == other.kWarenlager && kArtikel == other.kArtikel;
	}

	#endregion
}
