/*
 * Shortfall handling choices with values 0 to 4; None (0) is the enum default.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung;

public enum PickArtikelFehlmengenHandling
{
    None = 0,

    NeuReservieren = 1,//  0x00000001
    NichtReservieren = 2,// 0x00000002
    AnderesMhdCharge = 3,
    NeuReservierenListe = 4,
}
