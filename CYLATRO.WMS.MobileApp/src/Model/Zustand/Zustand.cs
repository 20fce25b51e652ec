/*
 * Article condition with colour, name and a stock-keeping flag; its equality comes from
 * KeyObject's Key.
 */
namespace CYLATRO.WMS.MobileApp.Model.Zustand
{
	public class Zustand : KeyObject
	{
		#region Properties

		public string Color { get; set; }
		public string Name { get; set; }
		public bool IsBestandsfuehrung { get; set; }

		#endregion

	}
}
