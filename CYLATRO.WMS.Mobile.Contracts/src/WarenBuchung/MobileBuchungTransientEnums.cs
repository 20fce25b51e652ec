/*
 * Enumerations for mobile goods bookings: a booking mode and two option sets for how picking
 * treats missing or reduced article quantities, each member with an explicit integer value.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

/// <summary>
/// Entspricht rev_mobile_RechercheBuchungsmodusEnum
/// </summary>
public enum MobileLagerWarenBuchungMode
{
    /// <summary>
    /// Direkt
    /// </summary>
    Direkt = 0,

    /// <summary>
    /// Streckenlager
    /// </summary>
    Streckenlager = 1
}

public enum MobilePickArtikelFehlmengenHandling
{
    None = 0,
    NeuReservieren = 1,
    NichtReservieren = 2,
    AnderesMhdCharge = 3,
    NeuReservierenListe = 4
}

public enum MobilePickArtikelMindermengenHandling
{
    None = 0,
    NichtAusbuchen = 1,
    Ausbuchen = 2,
    /// <summary>
    /// Value 3 is not assigned in this enum, so Ueberspringen is numbered 4.
    /// </summary>
    Ueberspringen = 4
}
