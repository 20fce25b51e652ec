/*
 * Return reason with a display colour and a name, keyed and compared through KeyObject.
 */
namespace CYLATRO.WMS.MobileApp.Model.Zustand
{
	public class ReturnReason : KeyObject
	{
		#region Properties

		public string Color { get; set; }
		public string Name { get; set; }

		#endregion
	}
}
