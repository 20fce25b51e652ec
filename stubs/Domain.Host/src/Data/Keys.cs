// Stand-in for the host's CYLATRO.Data.Contracts.Keys: typed database keys (0 = new, not stored yet).

namespace CYLATRO.Data.Contracts.Keys;

/// <summary>Common part of the typed keys.</summary>
public abstract class KeyBase
{
    public abstract int GetIdentifier();

    /// <summary>A key of 0 or below belongs to nothing stored yet.</summary>
    public bool IsNew() => GetIdentifier() <= 0;

    public override bool Equals(object obj) => obj != null && obj.GetType() == GetType() && ((KeyBase)obj).GetIdentifier() == GetIdentifier();

    public override int GetHashCode() => GetIdentifier();

    public override string ToString() => GetIdentifier().ToString(System.Globalization.CultureInfo.InvariantCulture);
}

public sealed class ArtikelKey : KeyBase
{
    public ArtikelKey()
    {
    }

    public ArtikelKey(int id)
    {
        kArtikel = id;
    }

    public int kArtikel { get; set; }

    public override int GetIdentifier() => kArtikel;
}

public sealed class BenutzerKey : KeyBase
{
    public BenutzerKey()
    {
    }

    public BenutzerKey(int id)
    {
        kBenutzer = id;
    }

    public int kBenutzer { get; set; }

    public override int GetIdentifier() => kBenutzer;
}

public sealed class FirmaKey : KeyBase
{
    public FirmaKey()
    {
    }

    public FirmaKey(int id)
    {
        kFirma = id;
    }

    public int kFirma { get; set; }

    public override int GetIdentifier() => kFirma;
}

public sealed class LHMTypKey : KeyBase
{
    public LHMTypKey()
    {
    }

    public LHMTypKey(int id)
    {
        kLHMTyp = id;
    }

    public int kLHMTyp { get; set; }

    public override int GetIdentifier() => kLHMTyp;
}

public sealed class LhmKey : KeyBase
{
    public LhmKey()
    {
    }

    public LhmKey(int id)
    {
        kLhm = id;
    }

    public int kLhm { get; set; }

    public override int GetIdentifier() => kLhm;
}

public sealed class PicklisteKey : KeyBase
{
    public PicklisteKey()
    {
    }

    public PicklisteKey(int id)
    {
        kPickliste = id;
    }

    public int kPickliste { get; set; }

    public override int GetIdentifier() => kPickliste;
}

public sealed class PicklistePosKey : KeyBase
{
    public PicklistePosKey()
    {
    }

    public PicklistePosKey(int id)
    {
        kPicklistePos = id;
    }

    public int kPicklistePos { get; set; }

    public override int GetIdentifier() => kPicklistePos;
}

public sealed class PicklisteVorlageKey : KeyBase
{
    public PicklisteVorlageKey()
    {
    }

    public PicklisteVorlageKey(int id)
    {
        kPicklisteVorlage = id;
    }

    public int kPicklisteVorlage { get; set; }

    public override int GetIdentifier() => kPicklisteVorlage;
}

public sealed class VerkaufAuftragKey : KeyBase
{
    public VerkaufAuftragKey()
    {
    }

    public VerkaufAuftragKey(int id)
    {
        kAuftrag = id;
    }

    public int kAuftrag { get; set; }

    public override int GetIdentifier() => kAuftrag;
}

public sealed class VersandKey : KeyBase
{
    public VersandKey()
    {
    }

    public VersandKey(int id)
    {
        kVersand = id;
    }

    public int kVersand { get; set; }

    public override int GetIdentifier() => kVersand;
}

public sealed class VersandartKey : KeyBase
{
    public VersandartKey()
    {
    }

    public VersandartKey(int id)
    {
        kVersandart = id;
    }

    public int kVersandart { get; set; }

    public override int GetIdentifier() => kVersandart;
}

public sealed class WarenLagerBereichKey : KeyBase
{
    public WarenLagerBereichKey()
    {
    }

    public WarenLagerBereichKey(int id)
    {
        kWarenLagerBereich = id;
    }

    public int kWarenLagerBereich { get; set; }

    public override int GetIdentifier() => kWarenLagerBereich;
}

public sealed class WarenLagerPlatzKey : KeyBase
{
    public WarenLagerPlatzKey()
    {
    }

    public WarenLagerPlatzKey(int id)
    {
        kWarenLagerPlatz = id;
    }

    public int kWarenLagerPlatz { get; set; }

    public override int GetIdentifier() => kWarenLagerPlatz;
}

public sealed class WarenlagerKey : KeyBase
{
    public WarenlagerKey()
    {
    }

    public WarenlagerKey(int id)
    {
        kWarenlager = id;
    }

    public int kWarenlager { get; set; }

    public override int GetIdentifier() => kWarenlager;
}

public sealed class LieferscheinKey : KeyBase
{
    public LieferscheinKey()
    {
    }

    public LieferscheinKey(int id)
    {
        kLieferschein = id;
    }

    public int kLieferschein { get; set; }

    public override int GetIdentifier() => kLieferschein;
}

public sealed class UmlagerungKey : KeyBase
{
    public UmlagerungKey()
    {
    }

    public UmlagerungKey(int id)
    {
        kUmlagerung = id;
    }

    public int kUmlagerung { get; set; }

    public override int GetIdentifier() => kUmlagerung;
}

public sealed class ShippingServiceProviderKey : KeyBase
{
    public ShippingServiceProviderKey()
    {
    }

    public ShippingServiceProviderKey(int id)
    {
        kShippingServiceProvider = id;
    }

    public int kShippingServiceProvider { get; set; }

    public override int GetIdentifier() => kShippingServiceProvider;
}
