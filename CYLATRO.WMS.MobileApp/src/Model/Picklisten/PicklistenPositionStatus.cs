/*
 * Position states 5 to 40; these are the list state values without InBearbeitung (11).
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten;

public enum PicklistenPositionStatus
{
    Schwebend = 5,

    Angelegt = 10,

    Gepickt = 20,

    InBox = 30,

    Abgeschlossen = 40,
}
