/*
 * Loads four feature licenses from the license service and answers whether each one is valid.
 * Initialize must run before any check, because the license fields stay null until LoadLicenses
 * fills them. Calling Initialize again reloads all four.
 */
using CYLATRO.Wawi.License.Core.ApplicationServices;
using CYLATRO.Wawi.License.Core.Domain.Keys;
using CYLATRO.Wawi.License.Core.Domain.Model;

namespace CYLATRO.WMS.Domain.Shipment.FeatureAccess;

internal class ShipmentLicenseService
{
    private readonly LicenseServiceV2 _licenseServiceV2;

    private LicenseBase<FeatureRepackAndSavePackageContentLicenseKey> _packageContentLicense;
    private LicenseBase<FeatureShippingPreperationLicenseKey> _shipmentPreparationLicense;
    private LicenseBase<FeatureFreightShipmentLicenseKey> _freightShipmentLicense;
    private LicenseBase<FeatureShippingCompletionLicenseKey> _shippingCompletionLicense;

    internal ShipmentLicenseService(LicenseServiceV2 licenseServiceV2)
    {
        _licenseServiceV2 = licenseServiceV2;
    }

    public void Initialize()
    {
        LoadLicenses();
    }
    
    private void LoadLicenses()
    {
        _packageContentLicense = _licenseServiceV2.GetLicenseByKey<FeatureRepackAndSavePackageContentLicenseKey>();
        _shipmentPreparationLicense = _licenseServiceV2.GetLicenseByKey<FeatureShippingPreperationLicenseKey>();
        _freightShipmentLicense = _licenseServiceV2.GetLicenseByKey<FeatureFreightShipmentLicenseKey>();
        _shippingCompletionLicense = _licenseServiceV2.GetLicenseByKey<FeatureShippingCompletionLicenseKey>();
    }
    
    internal bool IsFreightShipmentLicenseValid()
        => _freightShipmentLicense.IsValid();

    /// <summary>
    /// Repack and saving package content are covered by one combined license, so this and
    /// IsSavePackageContentLicenseValid read the same field.
    /// </summary>
    internal bool IsRepackLicenseValid()
        => _packageContentLicense.IsValid();

    internal bool IsSavePackageContentLicenseValid()
        => _packageContentLicense.IsValid();

    internal bool IsShipmentPreparationLicenseValid()
        => _shipmentPreparationLicense.IsValid();
    
    internal bool IsShippingCompletionLicenseValid() 
        => _shippingCompletionLicense.IsValid();
}
