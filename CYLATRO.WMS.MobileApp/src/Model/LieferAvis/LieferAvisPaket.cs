/*
 * Keyed package with no members beyond those it inherits from KeyObject.
 */
namespace CYLATRO.WMS.MobileApp.Model.LieferAvis;

public class LieferAvisPaket : KeyObject
{
}
