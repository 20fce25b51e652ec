/*
 * Wraps a single hint text in Content on an ObservableObject base.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class Hinweis: ObservableObject
	{
		#region Properties

		public string Content { get; set; }

		#endregion
	}
}
