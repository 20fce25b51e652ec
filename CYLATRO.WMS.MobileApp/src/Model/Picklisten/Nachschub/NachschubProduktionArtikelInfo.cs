/*
 * Article booking info with an article key, plus the replenishment position key.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
	public class NachschubProduktionArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey
	{
		public int PositionKey { get; set; }
	}
}
