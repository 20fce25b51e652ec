/*
 * Replenishment area kinds with explicit values 1 to 3, so 0 names no member.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
    public enum NachschubBereichType
    {
        WarenBereich = 1,
        Workbench = 2,
        WarenLagerPlatz = 3,
    }
}
