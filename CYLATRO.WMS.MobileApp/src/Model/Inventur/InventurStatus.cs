/*
 * Inventory states with gaps (1, 30, 70, 100) that rise from Angelegt to Abgeschlossen.
 */
namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public enum InventurStatus
{
    Angelegt = 1,

    Bearbeitung = 30,

    Gezaehlt = 70,

    Abgeschlossen = 100,
}
