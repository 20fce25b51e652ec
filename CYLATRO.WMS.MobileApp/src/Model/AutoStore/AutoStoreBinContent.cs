/*
 * Holds a bin content's capacity. The parameterless constructor leaves Capacity at 0, and the
 * other sets it.
 */
namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public class AutoStoreBinContent
    {
        public AutoStoreBinContent()
        {
        }

        public AutoStoreBinContent(decimal capacity)
        {
            Capacity = capacity;
        }

        public decimal Capacity { get; set; }
    }
}
