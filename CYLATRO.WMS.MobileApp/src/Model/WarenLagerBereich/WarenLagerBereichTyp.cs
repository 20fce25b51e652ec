/*
 * Warehouse area kinds 0 to 2; Standard (0) is the enum default.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

public enum WarenLagerBereichTyp
{
    Standard = 0,
    Kommissionierbereich = 1,
    Nachschubbereich = 2,
}
