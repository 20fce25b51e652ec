/*
 * Explicit values 0 to 5 fix each search target's integer regardless of declaration order.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Info
{
    public enum MobileInfoSearchType
    {
        Artikel = 0,
        LagerPlatz = 1,
        BoxPlatz = 2,
        Kunde = 3,
        Auftrag = 4,
        LagerKommentar = 5
    }
}
