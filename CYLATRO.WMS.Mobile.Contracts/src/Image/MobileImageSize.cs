namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Image;

/// <summary>
/// Bildgröße
/// </summary>
public enum MobileImageSize
{
    /// <summary>
    /// Vorschaubild
    /// </summary>
    Preview,

    /// <summary>
    /// Originalbild
    /// </summary>
    Full
}
