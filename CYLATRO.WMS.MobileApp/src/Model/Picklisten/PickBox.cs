/*
 * A box place on a pick position with the order's amount, key and number, a position status and a
 * storage-place key.
 */
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class PickBox : BoxPlatz.BoxPlatz
	{
		public decimal AuftragMenge { get; set; }
		public int AuftragKey { get; set; }
		public string AuftragNr { get; set; }
		public PicklistenPositionStatus Status { get; set; }

		public int WarenLagerPlatzKey { get; set; }
	}
}
