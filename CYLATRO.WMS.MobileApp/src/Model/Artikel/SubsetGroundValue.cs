/*
 * The base for subset dimension entries: the dimension key and a short display name, shared by
 * ground and stock values.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class SubsetGroundValue
    {
        public int DimensionKey { get; set; }
        
        public string DisplayShortName { get; set; }
    }
}
