namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

/// <summary>
/// Status des DB-Platzes
/// </summary>
public enum LagerPlatzStatus
{
    /// <summary>
    /// The numbers match the status codes LagerplatzGesperrt to LagerplatzGeloescht in
    /// InputErrorCode only in meaning; the values differ.
    /// </summary>
    Active = 0,

    Gespert = 1,

    InventurGespert = 2,

    Inactive = 3,

    Delete = 4,
}
