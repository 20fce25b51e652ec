/*
 * Reasons for requesting an AutoStore bin, numbered 0 to 2.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public enum AutoStoreRequestBinPurpose
    {
        Einlagerung = 0,
        Inventur = 1,
        PermanenteInventur = 2,
    }
}
