/*
 * An order shown while picking, with order number, company, first name and name.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class PickBestellung : KeyObject
	{
		public string BestellNr { get; set; }
		public string Firma { get; set; }
		public string Vorname { get; set; }
		public string Name { get; set; }
	}
}
