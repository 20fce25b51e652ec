/*
 * Read-only data for picking a subset: article, place and position keys, the subset's number and
 * dimension, and the pick amount.
 */
namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface ISubsetPickInfo
    {
        int ArtikelKey { get; }
        int WarenLagerPlatzKey { get; }
        int PicklistenPosKey { get; }
        string SelectedSubsetNumber { get; }
        string SelectedSubsetDimension { get; }
        decimal PickAnzahl { get; }
    }
}
