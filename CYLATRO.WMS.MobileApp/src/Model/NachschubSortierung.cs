/*
 * Sort orders for replenishment lists: by quantity or by location.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
    public enum NachschubSortierung
    {
        MengeUmzulagern,
        Lagerplatzsortierung
    }
}
