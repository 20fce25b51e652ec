/*
 * Match modes Exact, Like and Begins, with explicit values 0, 1 and 2.
 */
namespace CYLATRO.WMS.MobileApp.Model.Info;

public enum InfoSearchMatch
{
    Exact = 0,

    Like = 1,

    Begins = 2,
}
