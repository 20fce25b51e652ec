// Stand-in for the legacy shipping data classes (cylatroDatabase), kept in this project because they are typed with its WeightObligation and shipping enums.
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Types.Enums;

namespace cylatroDatabase.classes.cylatroDBClasses;

/// <summary>The stored fields of a shipping method.</summary>
public abstract class cylatroVersandartBase
{
    public int kVersandArt { get; set; }

    public string cName { get; set; } = string.Empty;

    public bool AmazonPrime { get; set; }

    public int kShippingServiceProviderType { get; set; }

    public VersandSchnittstelle nVersandSchnittstelle { get; set; }

    public TrackingIdEingabePflicht nTrackingIDEingabePflicht { get; set; }

    public WeightObligation nVerwiegePflicht { get; set; }

    public double fZusatzGewicht { get; set; }

    public string? cTrackingIDRegex { get; set; }

    public int nTrackingIDVon { get; set; }

    public int nTrackingIDBis { get; set; }
}

/// <summary>A shipping method; the stand-in knows only its key, every other field has its default.</summary>
public class cylatroVersandart : cylatroVersandartBase
{
    public cylatroVersandart(int kVersandArt)
    {
        this.kVersandArt = kVersandArt;
    }
}

/// <summary>A shipment.</summary>
public class cylatroVersand
{
    public int kVersand { get; set; }

    public int kVersandArt { get; set; }
}
