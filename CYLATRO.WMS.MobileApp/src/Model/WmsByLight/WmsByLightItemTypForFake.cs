namespace CYLATRO.WMS.MobileApp.Model.WmsByLight;

/// <summary>
/// Starts at 1, so 0 is not a valid item type.
/// </summary>
public enum WmsByLightItemTypForFake
{
    Boxen = 1,
    Plaetze = 2
}
