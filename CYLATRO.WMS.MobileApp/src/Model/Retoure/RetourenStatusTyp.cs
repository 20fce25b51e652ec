/*
 * Return states with values 0 to 2; Angelegt (0) is the enum default.
 */
namespace CYLATRO.WMS.MobileApp.Model.Retoure;

public enum RetourenStatusTyp
{
    Angelegt = 0,
    Eingetroffen = 1,
    Abgeschlossen = 2,
}
