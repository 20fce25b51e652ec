/*
 * Classifies the integer serial-number status. 1 alone means serial numbers without tracking, 2 or
 * 3 count as tracked, and IsSeriennummernAktiv accepts all three. Any other value, including 0,
 * makes every check false.
 */
namespace CYLATRO.WMS.Domain.SerialNumbers;

public static class SerialnumberService
{
    public static bool IsSeriennummernOhneVerfolgungAktiv(int nSeriennummernstatus)
        => nSeriennummernstatus == 1;

    public static bool IsSeriennummernVerfolgungAktiv(int nSeriennummernstatus)
        => nSeriennummernstatus is 2 or 3;

    public static bool IsSeriennummernVerfolgungLagerPlatzGenauAktiv(int nSeriennummernstatus)
        => nSeriennummernstatus == 3;

    public static bool IsSeriennummernVerfolgungLagerGenauAktiv(int nSeriennummernstatus)
        => nSeriennummernstatus == 2;

    public static bool IsSeriennummernAktiv(int nSeriennummernstatus)
        => nSeriennummernstatus is 1 or 2 or 3;
}
