/*
 * An in-memory pick list with a template, a status, positions and a picking cart. Positionen
 * creates an empty list the first time it is read.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class PicklisteForFake : Pickliste
	{
        public PicklistenVorlageForFake? Vorlage { get; set; }
		
		private List<PicklistenPositionForFake>? _positionen;

		public PicklistenStatus Status { get; set; }

		public List<PicklistenPositionForFake> Positionen
		{
			get => _positionen ??= [];
			set => _positionen = value;
		}

		private KommissionierwagenForFake? _kommissionierwagen;

		public KommissionierwagenForFake? Kommissionierwagen
		{
			get => _kommissionierwagen;
			set
			{
				_kommissionierwagen = value;
				
				// Setting a cart copies the list's current Color to it; later changes to Color are
				// not passed on.
				if (value != null)
				{
					_kommissionierwagen.Color = Color;
				}
			}
		}
	}
}
