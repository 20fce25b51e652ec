/*
 * Key pairing an article with a warehouse; two keys are equal only when both parts match.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class VorgabePlatzKey : ObservableObject
	{
		#region Properties

		public int ArtikelKey { get; set; }

		public int WarenlagerKey { get; set; }

		#endregion


		public override bool Equals(object obj)
		{
			var obj2 = obj as VorgabePlatzKey;
			return obj2 != null && ArtikelKey == obj2.ArtikelKey && WarenlagerKey == obj2.WarenlagerKey;
		}

		public override int GetHashCode()
		{
			// The unchecked block lets the multiplication wrap on overflow. For example,
			// ArtikelKey 2 and WarenlagerKey 5 give 794 ^ 5 = 799.
			return unchecked(ArtikelKey * 397) ^ WarenlagerKey;
		}
	}
}
