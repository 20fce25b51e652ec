/*
 * Holds the shipping conditions a package ships under, derived from an optional shipping method
 * record. SetVersandart copies name, key, weighing obligation and additional weight from that
 * record and keeps the record for the computed flags and for tracking id checks. Without a record,
 * both flags report false and every tracking id is rejected.
 */
using System.Text.RegularExpressions;
using cylatroDatabase.classes.cylatroDBClasses;
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Types.Enums;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class ShippingConditions : IShippingConditions
{
    private cylatroVersandart? _cylatroVersandart;
    private bool _isShippingPreparationVerwiegenAllowed;

    public bool IsShippingPreparationVerwiegenAllowed
    {
        get => _isShippingPreparationVerwiegenAllowed;
        set => _isShippingPreparationVerwiegenAllowed = value;
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="ShippingConditions" /> class.
    /// </summary>
    /// <param name="versandart">The versandart.</param>
    public ShippingConditions(cylatroVersandart? versandart = null, bool isShippingPreparationVerwiegenAllowed = true)
    {
        WeightObligation = WeightObligation.None;
        AdditionalWeight = 0.0m;
        _isShippingPreparationVerwiegenAllowed = isShippingPreparationVerwiegenAllowed;
        VersandartName = string.Empty;

        if (versandart == null)
        {
            return;
        }

        SetVersandart(versandart);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShippingConditions"/> class.
    /// </summary>
    public ShippingConditions(int versandArtKey, string? versandartName, bool isShippingPreparationVerwiegenAllowed) :
        this(new cylatroVersandart(versandArtKey), isShippingPreparationVerwiegenAllowed)
    {
        // Runs after the chained constructor has set the name from the record, so a non-empty name
        // given here replaces it; a null or empty one keeps the record's name.
        if (!string.IsNullOrEmpty(versandartName))
        {
            VersandartName = versandartName!;
        }
    }

    /// <inheritdoc />
    public int kVersandArt { get; set; }

    /// <inheritdoc />
    public int kAuftrag { get; set; }

    /// <inheritdoc />
    public int kKartonPlatz { get; set; }

    /// <inheritdoc />
    public ICylatroShippingConditions? CylatroShippingConditions { get; set; }

    /// <inheritdoc />
    public WeightObligation WeightObligation { get; set; }

    /// <inheritdoc />
    public decimal AdditionalWeight { get; set; }

    /// <inheritdoc />
    public string VersandartName { get; set; }
    public bool IsAmazonPrime => _cylatroVersandart?.AmazonPrime ?? false;
    /// <summary>
    /// True only when a record exists, its provider type is above 0 and its interface is Wawi.
    /// </summary>
    public bool IsCylatroShipping => _cylatroVersandart != null && _cylatroVersandart.kShippingServiceProviderType > 0 &&
                                 _cylatroVersandart.nVersandSchnittstelle == VersandSchnittstelle.Wawi;

    public TrackingIdEingabePflicht TrackingIdEingabePflicht => _cylatroVersandart!.nTrackingIDEingabePflicht;

    public VersandSchnittstelle VersandSchnittstelle => _cylatroVersandart!.nVersandSchnittstelle;

    public void SetVersandart(cylatroVersandart versandArt)
    {
        // Cleared so that conditions attached for the previous method are not kept.
        CylatroShippingConditions = null;
        _cylatroVersandart = versandArt;

        VersandartName = _cylatroVersandart.cName;
        kVersandArt = _cylatroVersandart.kVersandArt;
        WeightObligation = _cylatroVersandart.nVerwiegePflicht;
        AdditionalWeight = (decimal)_cylatroVersandart.fZusatzGewicht;
    }

    /// <summary>
    /// Checks input against the method's regex, then cuts the tracking id out of it by a 1-based
    /// from/to character range. Returns false with an empty id when no method is set, and false
    /// with the input unchanged on a regex mismatch.
    /// </summary>
    public bool CheckAndEditTrackingId(string input, out string trackingId)
    {
        if (_cylatroVersandart == null)
        {
            trackingId = string.Empty;
            return false;
        }
        else
        {
            trackingId = input;
        }

        string pattern = _cylatroVersandart.cTrackingIDRegex ?? string.Empty;
        // An empty input or pattern skips the check; the match ignores case and throws
        // RegexMatchTimeoutException after one second.
        if (input.Length > 0 && pattern.Length > 0)
        {
            bool isMatch = Regex.Match(input, pattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(1)).Success;

            if (!isMatch)
            {
                return false;
            }
        }

        int trackingIdVon = _cylatroVersandart.nTrackingIDVon;
        int trackingIdBis = _cylatroVersandart.nTrackingIDBis;

        // A range of 0 to 0 means no cutting, so the whole input is returned.
        if (trackingIdVon == 0 && trackingIdBis == 0)
        {
            return true;
        }

        if (trackingIdVon == 0)
        {
            trackingIdVon = 1;
            // A from value of 0 is treated as 1 and is also written back into the record.
            _cylatroVersandart.nTrackingIDVon = 1;
        }

        if (trackingIdVon <= 1 && trackingIdBis >= 100)
        {
            return true;
        }

        // A start past the end returns the input unchanged, e.g. from 12 on a 10-character id.
        if (trackingIdVon > input.Length)
        {
            return true;
        }

        // To is inclusive in 1-based terms: from 3, to 6 on ABCDEFGHIJ gives CDEF; a to of 0 or
        // one reaching the input's length takes the rest.
        if (trackingIdBis == 0 || trackingIdBis >= input.Length)
        {
            trackingId = input[(trackingIdVon - 1)..];
        }
        else
        {
            trackingId = input[(trackingIdVon - 1)..trackingIdBis];
        }

        return true;
    }
}
