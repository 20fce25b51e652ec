/*
 * Reads two feature flags once and exposes them as booleans for the shipment workflow. Initialize
 * must run before the properties are read; until then every property returns false.
 * AllowSavePackageContent and ShowRepack both return the same package insight flag, so they always
 * agree.
 */
using CYLATRO.Wawi.FeatureFlags.Core.Contracts.ApplicationsServices;
using CYLATRO.WMS.Domain.Contracts.FeatureFlags;

namespace CYLATRO.WMS.Domain.Shipment.FeatureAccess;

internal class ShipmentFeatureFlagService
{
    private readonly IFeatureFlagService _featureFlagService;

    private bool _isSavePackageContentFeatureFlagEnabled;
    private bool _isShippingPreparationFeatureFlagEnabled;

    internal ShipmentFeatureFlagService(
        IFeatureFlagService featureFlagService)
    {
        _featureFlagService = featureFlagService;
    }

    internal bool AllowShippingPreparation => _isShippingPreparationFeatureFlagEnabled;

    internal bool AllowSavePackageContent => _isSavePackageContentFeatureFlagEnabled;

    internal bool ShowRepack => _isSavePackageContentFeatureFlagEnabled;

    public void Initialize()
    {
        LoadFeatureFlags();
    }

    private void LoadFeatureFlags()
    {
        // The flags are read only here, so a flag changed later is not seen until Initialize runs
        // again.
        _isSavePackageContentFeatureFlagEnabled = _featureFlagService.IsFeatureActivated(Features.WmsPackageInsightFeature);
        _isShippingPreparationFeatureFlagEnabled = _featureFlagService.IsFeatureActivated(Features.WmsShippingPreperationFeature);
    }
}
