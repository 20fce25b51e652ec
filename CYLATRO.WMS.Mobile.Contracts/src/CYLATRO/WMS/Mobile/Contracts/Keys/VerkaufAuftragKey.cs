using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// Schlüssel für einen Verkaufsauftrag
/// </summary>
[Serializable]
[DataContract(Name = nameof(VerkaufAuftragKey))]
[DebuggerDisplay("kAuftrag: {kAuftrag}")]
public class VerkaufAuftragKey : IdentityKeyBase<VerkaufAuftragKey>
{
    /// <summary>
    /// statischer leerer VerkaufAuftragKey
    /// </summary>
    public static VerkaufAuftragKey Empty = new();

    /// <summary>
    /// Erzeugt einen leeren Key (kAuftrag = 0)
    /// </summary>
    public VerkaufAuftragKey()
        : this(0) { }

    /// <summary>
    /// Erzeugt einen VerkaufAuftragKey anhand eines Auftrages
    /// </summary>
    public VerkaufAuftragKey(int kAuftrag)
    {
        // Zero or negative marks an order that is not stored yet, as IsNew shows.
        this.kAuftrag = kAuftrag;
    }

    /// <summary>
    /// Entspricht dem kAuftrag 
    /// </summary>
    [Key]
    [DataMember(Name = nameof(kAuftrag))]
    public int kAuftrag { get; protected set; }


    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        // Equality is by type and kAuftrag only; a derived type never equals this base type.
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Exact type match keeps equality symmetric between this type and a subclass.
        return obj.GetType() == GetType() && Equals((VerkaufAuftragKey)obj);
    }


    /// <inheritdoc />
    public override int GetHashCode()
    {
        // The hash is the key itself, so equal keys always share a hash.
        return kAuftrag;
    }


    /// <inheritdoc />
    public override bool IsNew()
    {
        // Negative values count as new as well as zero.
        return kAuftrag <= 0;
    }


    /// <inheritdoc />
    public override bool Equals(VerkaufAuftragKey other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Two distinct unsaved keys are never equal, even with the same kAuftrag; only the same
        // instance is.
        return !IsNew() && kAuftrag == other.kAuftrag;
    }
}
