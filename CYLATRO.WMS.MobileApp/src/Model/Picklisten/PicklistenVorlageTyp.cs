/*
 * Template kinds numbered implicitly 0 to 4, so reordering members changes their values.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten;

public enum PicklistenVorlageTyp
{
    VersandBoxen,

    EazyShipping,

    RollendeKommisionierung,

    MobilerPacktisch,

    MassenAuslieferung,
}
