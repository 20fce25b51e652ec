/*
 * Answers the shipping UI's questions about which features may be shown or used. It combines
 * feature flags, license checks, the freight SSCC number configuration and switches set by the
 * caller. Callers set the warehouse key, then call Initialize once, which loads flags, licenses
 * and the freight configuration for that warehouse; most queries throw until then. Order key,
 * warehouse key, the shipping-preparation and package-content switches and the per-shipping-method
 * freight list are plain per-instance state, set through setters and read back or combined by the
 * query methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Shared.Extensions;
using CYLATRO.Shared.Threading;
using CYLATRO.Wawi.FeatureFlags.Core.Contracts.ApplicationsServices;
using CYLATRO.Wawi.License.Core.ApplicationServices;
using CYLATRO.WMS.Domain.Contracts.Shipment;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;
using CYLATRO.WMS.Domain.Shipment.FeatureAccess;

namespace CYLATRO.WMS.Domain.Shipment.ApplicationService;

public class WmsShipmentApplicationService : IWmsShipmentApplicationService
{
    private readonly ShipmentFeatureFlagService _shipmentFeatureFlagService;
    private readonly ShipmentLicenseService _shipmentLicenseService;
    private readonly ILoadSsccNumberConfigurationService _ssccNumberConfigurationService;
    private readonly IApplicationContext _applicationContext;

    /// <summary>
    /// Set only at the end of a successful Initialize. If a load throws it stays false, so a later
    /// call retries the whole load.
    /// </summary>
    private bool _isInitialized;
    private VerkaufAuftragKey _auftragKey = new();
    private WarenlagerKey _warenlagerKey = new();
    
    private IList<KeyValuePair<int, bool>> _shippingMethodFreight = new List<KeyValuePair<int, bool>>();
    
    private bool _isShipmentPreparationEnabled;
    private bool _isTrackPackageContentEnabled;

    public WmsShipmentApplicationService(
        LicenseServiceV2 licenseServiceV2,
        IFeatureFlagService featureFlagService,
        ILoadSsccNumberConfigurationService ssccNumberConfigurationService, 
        IApplicationContext applicationContext)
    {
        _shipmentFeatureFlagService = new ShipmentFeatureFlagService(featureFlagService);
        _shipmentLicenseService = new ShipmentLicenseService(licenseServiceV2);
        _ssccNumberConfigurationService = ssccNumberConfigurationService;
        _applicationContext = applicationContext;
    }

    public bool IsFreightShipmentConfigValid { get; private set; }

    private void ThrowIfNotInitialized()
    {
        if (!_isInitialized)
            throw new InvalidOperationException("The application service is not initialized.");
    }

    public void Initialize()
    {
        if (_isInitialized)
            return;
        
        _shipmentFeatureFlagService.Initialize();
        _shipmentLicenseService.Initialize();

        // The configuration is loaded for whatever warehouse key is set at this moment. Changing
        // the key after Initialize does not reload it, so IsFreightShipmentConfigValid keeps the
        // first warehouse's result.
        var config = Task.Run(() => 
            _ssccNumberConfigurationService.LoadSsccNumberConfigurationAsync(_applicationContext.CurrentCompany, GetWarehouseKey()))
            .RunSync();

        IsFreightShipmentConfigValid = config.IsValid;
        
        _isInitialized = true;
    }
    
    public void SetShippingPreparation(bool isShipmentPreparationEnabled)
        => _isShipmentPreparationEnabled = isShipmentPreparationEnabled;

    /// <summary>
    /// Needs all three: the caller's shipping-preparation switch, the feature flag and the license.
    /// IsShippingPreparationActive is the same check without the switch.
    /// </summary>
    public bool AllowSavePackageId()
    {
        ThrowIfNotInitialized();
        
        return _isShipmentPreparationEnabled
               && _shipmentFeatureFlagService.AllowShippingPreparation
               && _shipmentLicenseService.IsShipmentPreparationLicenseValid();
    }
    
    public bool IsShippingPreparationActive()
    {
        ThrowIfNotInitialized();

        return _shipmentFeatureFlagService.AllowShippingPreparation
               && _shipmentLicenseService.IsShipmentPreparationLicenseValid();
    }
    
    public bool IsShippingLineActive() 
    {
        ThrowIfNotInitialized();

        return IsShippingPreparationActive();
    }

    public bool IsShipmentCompletionActive()
        => _shipmentLicenseService.IsShippingCompletionLicenseValid();

    public void SetTrackPackageContentItem(bool isTrackPackageContentEnabled)
        => _isTrackPackageContentEnabled = isTrackPackageContentEnabled;

    public bool IsTrackPackageContentEnabled
        => _isTrackPackageContentEnabled;

    public void SetAuftragKey(VerkaufAuftragKey auftragsKey)
    {
        auftragsKey.ArgumentNotNull(nameof(auftragsKey));
        _auftragKey = auftragsKey;
    }

    public VerkaufAuftragKey GetAuftragKey()
        => _auftragKey;

    public void SetWarehouseKey(WarenlagerKey warenlagerKey)
        => _warenlagerKey = warenlagerKey;

    public WarenlagerKey GetWarehouseKey()
        => _warenlagerKey;

    public void SetFreightShipmentForShippingMethod(IList<KeyValuePair<int, bool>> shippingMethodIds)
        => _shippingMethodFreight = shippingMethodIds;

    /// <summary>
    /// A shipping method missing from the list yields the default pair, so the result is false, and
    /// with duplicate ids the first entry wins. For example, with pairs (5, true) and (5, false),
    /// id 5 gives true and id 6 gives false.
    /// </summary>
    public bool IsFreightShipmentActiveForShippingMethod(int shippingMethodId)
        => _shippingMethodFreight.FirstOrDefault(x => x.Key == shippingMethodId).Value;
    
    public bool ShowRepackButton()
    {
        ThrowIfNotInitialized();
        
        return _shipmentFeatureFlagService.ShowRepack;
    }

    /// <summary>
    /// Freight shipping needs both the license and an SSCC configuration found valid during
    /// Initialize. IsFreightShipmentLicenseValid checks the license alone.
    /// </summary>
    public bool AllowFreightShipment()
    {
        ThrowIfNotInitialized();
        
        return _shipmentLicenseService.IsFreightShipmentLicenseValid()
               && IsFreightShipmentConfigValid;
    }
    
    public bool IsFreightShipmentLicenseValid()
    {
        ThrowIfNotInitialized();

        return _shipmentLicenseService.IsFreightShipmentLicenseValid();
    }

    public bool AllowRepack()
    {
        ThrowIfNotInitialized();
        
        return _shipmentLicenseService.IsRepackLicenseValid();
    }

    public bool ShowSavePackageContent()
    {
        ThrowIfNotInitialized();
        
        return _shipmentFeatureFlagService.AllowSavePackageContent;
    }

    public bool AllowSavePackageContent()
    {
        ThrowIfNotInitialized();
        
        return _shipmentLicenseService.IsSavePackageContentLicenseValid();
    }

    /// <summary>
    /// Combines the caller's package-content switch, the feature flag and the license. The switch
    /// is tested first and short-circuits the rest, and the two helpers check initialization again.
    /// </summary>
    public bool IsSavePackageServiceAvailable()
    {
        ThrowIfNotInitialized();

        return _isTrackPackageContentEnabled
               && ShowSavePackageContent()
               && AllowSavePackageContent();
    }
}
