namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

/// <summary>
/// Status des Dyn-Plätze
/// </summary>
public enum KommissionierwagenStatus
{
    /// <summary>
    /// keine Pickliste am Pickwagen
    /// </summary>
    Leer = 0,

    /// <summary>
    /// man macht gerade an diesem Pickwagen eine Pickliste
    /// </summary>
    InBearbeitung = 1,
}
