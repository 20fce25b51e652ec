/*
 * A return entry with key and number, created by Auftrag.MapToAuftrag as an order's child.
 */
namespace CYLATRO.WMS.MobileApp.Model.Auftrag
{
    public class Retoure : KeyObject
    {
        public string RetourenNr { set; get; }
    }
}
