/*
 * License entries numbered 0 to 10 without gaps. Sammelumlagerung has two separate entries, Platz
 * (2) and Lager (3).
 */
namespace CYLATRO.WMS.MobileApp.Model.Lizenz;

public enum MdeLizenz
{
    Dashboard = 0,

    Umlagerung = 1,

    SammelumlagerungPlatz = 2,

    SammelumlagerungLager = 3,

    Nachschub = 4,

    Einlagerung = 5,

    FreierWareneingang = 6,

    SammelkommissionierungPicklistenvorlage = 7,

    BoxenFuellen = 8,

    RollendeKommissionierung = 9,

    Produktion = 10,
}
