/*
 * A replenishment position with flags for batch, best-before and partial-amount duty. FromPosition
 * builds a new item and copies the position's values through the inherited AssignValuesFrom; that
 * method does not set the three flags, so they stay false.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class NachschubProduktionItem : NachschubProduktionArtikel
    {
		public bool IsChargenPflicht { get; set; }
		public bool IsMhdPflicht { get; set; }
		public bool IsTeilmengenPflicht { get; set; }

		public static NachschubProduktionItem FromPosition(NachschubProduktionArtikel position)
		{
			var nachschubProduktionItem = new NachschubProduktionItem();
			nachschubProduktionItem.AssignValuesFrom(position);
			return nachschubProduktionItem;
		}
	}
}
