namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung;

/// <summary>
/// Gibt an, wie die Ware einlagert werden soll
/// </summary>
public enum LagerWarenBuchungMode
{
    // Ware wird eingelagert ohne Streckenlager Proccessing
    Direkt = 0,

    /// <summary>
    /// Goods are stored through the Streckenlager processing, the counterpart of Direkt.
    /// </summary>
    Streckenlager = 1,
}
