/*
 * Delivery note prompt modes 0 to 2; LieferscheinAbfragenOptional (0) is the enum default.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

public enum LieferscheinEingabeStatus
{
    LieferscheinAbfragenOptional = 0,
    LieferscheinNichtAbfragen = 1,
    LieferscheinAbfragenPflicht = 2,
}
