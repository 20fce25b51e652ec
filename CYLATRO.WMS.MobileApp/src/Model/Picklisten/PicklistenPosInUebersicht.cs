/*
 * One pick position in an overview: amount, storage place name, article number and status.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class PicklistenPosInUebersicht : ObservableObject
	{
		public decimal PickMenge { get; set; }
		public string WarenLagerPlatzName { get; set; }
		public string ArtikelNummer { get; set; }

		public PicklistenPositionStatus Status { get; set; }
	}
}
