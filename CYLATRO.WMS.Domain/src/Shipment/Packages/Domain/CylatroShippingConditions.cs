/*
 * Holds shipping weight settings (a fixed weight, a minimum weight and an auto-calculation flag)
 * behind the contract interface it implements.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Domain;

public class CylatroShippingConditions : ICylatroShippingConditions
{
    #region Ctor
    /// <summary>
    /// A new instance starts with both weights at zero and automatic calculation switched off.
    /// </summary>
    public CylatroShippingConditions()
    {
        FixedShippingWeight = decimal.Zero;
        MinShippingWeight = decimal.Zero;
        AutoCalcShippingWeight = false;
    }
    #endregion //Ctor

    #region Properties
    /// <inheritdoc />
    public decimal FixedShippingWeight { get; set; }

    /// <inheritdoc />
    public decimal MinShippingWeight { get; set; }

    /// <inheritdoc />
    public bool AutoCalcShippingWeight { get; set; }
    #endregion //Properties
}
