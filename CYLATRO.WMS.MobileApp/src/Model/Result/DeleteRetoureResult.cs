/*
 * Reports the quantity booked out and the key of the deleted Retoure.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result
{
    public class DeleteRetoureResult
    {
        public decimal AusgebuchteMenge { get; set; }

        public int DeletedRetoureKey { get; set; }
    }
}
