/*
 * A replenishment area whose equality rests only on BereichKey, ArbeitsPlatzKey and LagerPlatzKey,
 * ignoring Name, SearchKeyword, Menge and BereichType.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
	public class BereichForNachschubProduktion
	{
		public int BereichKey { get; set; }
		public int ArbeitsPlatzKey { get; set; }
		public int LagerPlatzKey { get; set; }
		public string Name { get; set; }
		public string? SearchKeyword { get; set; }
		public decimal Menge { get; set; }
		public NachschubBereichType BereichType { get; set; }

		public override bool Equals(object? obj)
		{
			// Two areas with the same three keys but different amounts count as equal.
			return obj is BereichForNachschubProduktion bereich &&
			       BereichKey == bereich.BereichKey &&
			       ArbeitsPlatzKey == bereich.ArbeitsPlatzKey &&
			       LagerPlatzKey == bereich.LagerPlatzKey;
		}
	}
}
