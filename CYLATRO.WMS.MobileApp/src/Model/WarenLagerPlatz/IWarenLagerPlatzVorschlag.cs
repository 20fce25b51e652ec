/*
 * A storage place suggestion with a read-only name and two settable flags.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public interface IWarenLagerPlatzVorschlag
    {
        string Name { get; }
        bool IsVorgabe { get; set; }
        bool IsPlatzWoArtikelLag { get; set; }
    }
}
