namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Nachschubliste;

/// <summary>
///   Information in welchem Level ist der Artikel abgelegt?
/// </summary>
public enum MobileReplenishmentLevel
{
    /// <summary>
    /// Picking Bereich (Level 0)
    /// </summary>
    PickingAreas,

    /// <summary>
    /// Nachschub Bereich (Level 1)
    /// </summary>
    ReplenishmentAreas
}
