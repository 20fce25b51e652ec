/*
 * Has no explicit values, so ASC is 0 and therefore the default, and DESC is 1.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects
{
    public enum MobileSortDirection
    {
        ASC,
        DESC
    }
}
