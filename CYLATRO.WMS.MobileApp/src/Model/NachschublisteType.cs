/*
 * Replenishment list kinds, each in a plain and a priority variant.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum NachschublisteType
    {
        Nachschub,
        NurFehlbestand,
        Fehlbestand,
        NachschubPrio,
        NurFehlbestandPrio,
        FehlbestandPrio
    }
}
