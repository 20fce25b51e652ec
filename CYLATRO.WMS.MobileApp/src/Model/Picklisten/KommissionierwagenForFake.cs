/*
 * Keeps a picking cart's boxes in its own list, which hides the base Boxen property, so code that
 * reaches the cart through the base type sees the base list instead. AddBox and PutInBox recount
 * BelegteBoxen and FreieBoxen after each change. GetBoxForBestellung reuses the order's box or
 * claims a free one.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class KommissionierwagenForFake : Kommissionierwagen
	{
		// Wir überschreiben einfach den Getter
		public new List<WarenLagerPlatzForFake> Boxen { get; } = [];

		public void AddBox(WarenLagerPlatzForFake box)
		{
			Boxen.Add(box);
			UpdateBoxValues();
		}
		
		private void UpdateBoxValues()
		{
			var occupied = 0;
			var free = 0;
			
			foreach (var box in Boxen)
			{
				if (box.Artikel.Any())
				{
					occupied++;
				}
				else
				{
					free++;
				}
			}

			BelegteBoxen = occupied;
			FreieBoxen = free;
		}

		public WarenLagerPlatzForFake? GetBoxForBestellung(AuftragForFake bestellung)
		{
			var bestellungKey = bestellung.Key;
			var box = Boxen.FirstOrDefault(b => b.BestellungKey == bestellungKey);

			if (box == null)
			{
				// When no box belongs to the order yet, the first box with BestellungKey 0 is
				// bound to it; if there is none, the result is null.
				box = Boxen.FirstOrDefault(b => b.BestellungKey == 0);

				if (box != null)
				{
					box.BestellungKey = bestellungKey;
					box.BoxPlatzStatus = BoxPlatz.BoxPlatzStatus.BestellungZugewiesen;
					box.SollMengeInBox = bestellung.GetMenge();
				}
			}

			return box;
		}

		public void PutInBox(int boxKey, ArtikelAufWarenLagerPlatzItemForFake artikel)
		{
			// First throws if no box has this key. The picked count rises by the article's current
			// amount.
			Boxen.First(b => b.Key == boxKey).Artikel.Add(artikel);
			UpdateBoxValues();

			ArtikelMengeGepickt += artikel.MengeAktuell;
		}
	}
}
