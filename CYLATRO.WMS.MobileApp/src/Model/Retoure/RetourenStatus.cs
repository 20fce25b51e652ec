/*
 * Keyed Retoure status that has a name.
 */
namespace CYLATRO.WMS.MobileApp.Model.Retoure
{
    public class RetourenStatus : KeyObject
    {
        public string Name { get; set; }
    }
}
