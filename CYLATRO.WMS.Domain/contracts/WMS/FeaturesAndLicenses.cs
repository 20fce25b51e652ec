using CYLATRO.Wawi.FeatureFlags.Core.Contracts.ApplicationsServices;
using CYLATRO.Wawi.License.Core.Domain.Model;

namespace CYLATRO.WMS.Domain.Contracts.FeatureFlags
{
    /// <summary>The feature flags of the WMS module; each is off until the host switches it on.</summary>
    public static class Features
    {
        public static readonly FeatureFlag WmsAutostoreBinCallbackFeature = new FeatureFlag(nameof(WmsAutostoreBinCallbackFeature));

        public static readonly FeatureFlag WmsPackageInsightFeature = new FeatureFlag(nameof(WmsPackageInsightFeature));

        public static readonly FeatureFlag WmsBinTransferFeature = new FeatureFlag(nameof(WmsBinTransferFeature));

        public static readonly FeatureFlag WmsShippingPreperationFeature = new FeatureFlag(nameof(WmsShippingPreperationFeature));

        public static readonly FeatureFlag WmsGoodsReceiptAiFeature = new FeatureFlag(nameof(WmsGoodsReceiptAiFeature));

        public static readonly FeatureFlag WmsShipmentApiFeature = new FeatureFlag(nameof(WmsShipmentApiFeature));

        public static readonly FeatureFlag WmsOrderPickingTransformationFeature = new FeatureFlag(nameof(WmsOrderPickingTransformationFeature));

        public static readonly FeatureFlag WmsPickListsTransformationFeature = new FeatureFlag(nameof(WmsPickListsTransformationFeature));
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Licenses
{
    /// <summary>Limits the concurrent WMS sessions.</summary>
    public sealed class SessionLimitWmsLicense : LicenseBase
    {
    }

    /// <summary>Limits the concurrent packing-table sessions.</summary>
    public sealed class SessionLimitPacktischLicense : LicenseBase
    {
    }

    /// <summary>Limits the concurrent mobile WMS sessions.</summary>
    public sealed class SessionLimitWmsMobileLicense : LicenseBase
    {
    }

    /// <summary>Limits the concurrent mobile packing-table sessions.</summary>
    public sealed class SessionLimitPacktischMobileLicense : LicenseBase
    {
    }
}
