/*
 * Storage place kinds with explicit values 0 to 15, where value 2 is skipped. Standard (0) is the
 * enum default.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
public enum LagerPlatzTyp
{
    Standard = 0,
    Regalplatz = 1,
    Wareneingang = 3,
    Pickwagen = 4,
    Klaerplatz = 5,
    Boxenplatz = 6,
    Palettenplatz = 7,
    Ladenlokal = 8,
    Umlagerungsplatz = 9,
    Systemplatz = 10,
    Retourenplatz = 11,
    Kartonplatz = 12,
    Automatikplatz = 13,
    Port = 14,
    Rollband = 15
}
