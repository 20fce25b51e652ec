/*
 * States of an AutoStore port; Unbekannt is the default zero value.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public enum AutoStorePortMode
    {
        Unbekannt = 0,
        Offen = 1,
        Einlagern = 2,
        Auto = 3,
        Geschlossen = 4
    }
}
