/*
 * Observable replenishment-list entry with a list type, a quantity and an already-in-progress
 * flag; constructing it without arguments gives type Nachschub and Menge -1.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class Nachschubliste : ObservableObject
	{
		#region Ctor

		public Nachschubliste(NachschublisteType type = NachschublisteType.Nachschub, decimal menge = -1)
		{
			Type = type;
			Menge = menge;
		}

		#endregion


		#region Properties

		public NachschublisteType Type { get; set; }
		public decimal Menge { get; set; }
		public bool BereitsInBearbeitung { get; set; }

		#endregion
	}
}
