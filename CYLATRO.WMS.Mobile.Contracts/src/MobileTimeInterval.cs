/*
 * Values start at 1 and skip 2, so default(MobileTimeInterval) matches no member.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects
{
    public enum MobileTimeInterval
    {
        Year = 1,
        Month = 3,
        Week = 4,
        Day = 5,
        Hour = 6
    }
}
