/*
 * Under-quantity handling choices with values 0, 1, 2 and 4; no member has value 3.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung;

public enum PickArtikelMindermengenHandling
{
    None = 0,

    NichtAusbuchen = 1,
    Ausbuchen = 2,
    Ueberspringen = 4,
}
