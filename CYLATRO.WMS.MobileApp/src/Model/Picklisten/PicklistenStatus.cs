/*
 * List states that share the position state values and add InBearbeitung at 11.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten;

public enum PicklistenStatus
{
    Schwebend = 5,

    Angelegt = 10,

    InBearbeitung = 11,

    Gepickt = 20,

    InBox = 30,

    Abgeschlossen = 40,
}
