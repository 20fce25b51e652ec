/*
 * Sort keys for pick lists: article number or a storage comment.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum PicklisteSortierung
    {
        Artikelnummer,
        Lagerkommentar1,
        Lagerkommentar2
    }
}
