/*
 * Mutable carrier of extra package data for shipping: the partial delivery flag, weight
 * obligation, export type and related keys, then tracking ID fields and order texts. Every key and
 * string starts as a new instance or an empty string, so none is null unless a caller assigns
 * null.
 */
namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;

internal class AdditionalPackageDataDto : global::CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.IAdditionalPackageData
{
    public bool IsTeillieferung { get; set; }

    public byte WeightObligation { get; set; }

    public byte ShippingExportType { get; set; }

    public global::CYLATRO.Data.Contracts.Keys.LieferscheinKey LieferscheinKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.LieferscheinKey();

    public global::CYLATRO.Data.Contracts.Keys.PicklisteKey PicklisteKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.PicklisteKey();

    public global::CYLATRO.Data.Contracts.Keys.UmlagerungKey UmlagerungKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.UmlagerungKey();

    public global::CYLATRO.Data.Contracts.Keys.ShippingServiceProviderKey ShippingServiceProviderKey { get; set; } = new global::CYLATRO.Data.Contracts.Keys.ShippingServiceProviderKey();

    public bool IsAmazonPrime { get; set; }

    /// <summary>
    /// True only when ShippingExportType is 2 and kShippingServiceProvider is above 0; otherwise
    /// false.
    /// </summary>
    public bool IsCylatroShipping => ShippingExportType == 2 && ShippingServiceProviderKey.kShippingServiceProvider > 0;

    public string TrackingId { get; set; } = string.Empty;

    public byte TrackingIdEingabePflicht { get; set; }

    public byte nTrackingIDVon { get; set; }

    public byte nTrackingIDBis { get; set; }

    public string cTrackingIDRegex { get; set; } = string.Empty;

    public string OrderComment { get; set; } = string.Empty;

    public string OrderNote { get; set; } = string.Empty;
}
