/*
 * Keeps an in-memory list of pick-by-light entries, each tying a place or box name to a user, a
 * pick list and an Aktiv state. Every public method returns at once while Enabled is false, and
 * most also ignore user keys below 1. Creating place entries or activating a box first deletes all
 * of that user's entries, so a user holds either the places of one list or a single active box.
 * Marking a place resets the user's existing marks, then sets Aktiv 1 on the current place and 2
 * on the next one.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.WmsByLight
{
	public class WmsByLightListForFake
	{
		#region Fields

		private readonly List<WmsByLightItemForFake> _items;

		#endregion
		
		#region Ctor

		public WmsByLightListForFake()
		{
			_items = new List<WmsByLightItemForFake>();
		}

		#endregion


		#region Properties

		public bool Enabled { get; set; }

		/// <summary>
		/// Exposes the list read-only; changes go only through the methods below.
		/// </summary>
		public IReadOnlyList<WmsByLightItemForFake> Items => _items;

		#endregion


		#region public methods

		public void CreatePickByLightForPicklistePlaetze(int benutzerKey, PicklisteForFake pickliste, IEnumerable<WarenLagerPlatzForFake> ungezaehltePlaetze)
		{
			if(!Enabled || benutzerKey < 1)
			{
				return;
			}

			// This clears the user's boxes as well as places, across all pick lists.
			DeleteItemsForBenutzer(benutzerKey);

			foreach(var warenLagerPlatzItem in ungezaehltePlaetze)
			{
				InsertPlatz(pickliste, warenLagerPlatzItem, benutzerKey, 0);
			}
		}

		public void DeletePickByLightForPickliste(int picklisteId)
		{
			if(!Enabled)
			{
				return;
			}

			// Removes the entries of every user for that pick list, with no user filter.
			_items.RemoveAll(i => i.PicklisteKey == picklisteId);
		}

		/// <summary>
		/// setzt einen Platz auf Aktiv = 1
		/// alle anderen Plätze bekommen ein Aktiv = 0
		/// </summary>
		/// <param name="nextAktivWarenlagerPlatz">Platz der nach dem aktuellen abgearbeitet wird (pick by light)</param>
		public void SetAktivPlatzForPickbyLight(int benutzerKey, PicklisteForFake pickliste, string aktivWarenlagerPlatz, string nextAktivWarenlagerPlatz)
		{
			if(!Enabled || benutzerKey < 1 || string.IsNullOrEmpty(aktivWarenlagerPlatz))
			{
				return;
			}

			// Resetting first leaves at most the current place at 1 and the next at 2. If current
			// and next share a name, the later call leaves that place at 2.
			ResetAktivToAllFromBenutzer(benutzerKey);
			SetPlatzToAktiv(benutzerKey, aktivWarenlagerPlatz);

			if(!string.IsNullOrEmpty(nextAktivWarenlagerPlatz))
			{
				SetPlatzToNextAktiv(benutzerKey, nextAktivWarenlagerPlatz);
			}
		}

		public void SetAktivBoxForPickbyLight(int benutzerKey, PicklisteForFake pickliste, WarenLagerPlatzForFake box)
		{
			if(!Enabled || benutzerKey < 1 || box == null)
			{
				return;
			}

			DeleteItemsForBenutzer(benutzerKey);

			InsertBox(pickliste, box, benutzerKey, 1);
		}

		public void DeleteForPicklisteBoxen(int benutzerKey, PicklisteForFake pickliste)
		{
			if(!Enabled || benutzerKey < 1)
			{
				return;
			}

			// Place entries, and boxes of other users or other lists, stay untouched.
			_items.RemoveAll(i => i.BenutzerKey == benutzerKey && i.PicklisteKey == pickliste.Key && i.Typ == WmsByLightItemTypForFake.Boxen);
		}

		#endregion
		
		#region private methods

		private void SetPlatzToNextAktiv(int benutzerKey, string cWarenlagerPlatz)
		{
			// Matches by name, so every entry of that user with this name is marked.
			var items = _items.Where(i => i.BenutzerKey == benutzerKey && i.Id == cWarenlagerPlatz);
			foreach(var wmsByLightItem in items)
			{
				wmsByLightItem.Aktiv = 2;
			}
		}

		private void SetPlatzToAktiv(int benutzerKey, string cWarenlagerPlatz)
		{
			var items = _items.Where(i => i.BenutzerKey == benutzerKey && i.Id == cWarenlagerPlatz);
			foreach(var wmsByLightItem in items)
			{
				wmsByLightItem.Aktiv = 1;
			}
		}

		private void ResetAktivToAllFromBenutzer(int benutzerKey)
		{
			var items = _items.Where(i => i.BenutzerKey == benutzerKey && i.Aktiv >= 1);
			foreach(var wmsByLightItem in items)
			{
				wmsByLightItem.Aktiv = 0;
			}
		}

		private void DeleteItemsForBenutzer(int benutzerKey)
		{
			_items.RemoveAll(i => i.BenutzerKey == benutzerKey);
		}

		private void InsertPlatz(PicklisteForFake pickliste, WarenLagerPlatzForFake platz, int benutzerKey, int aktiv = 0)
		{
			InsertItem(pickliste, WmsByLightItemTypForFake.Plaetze, platz.Name, benutzerKey, aktiv);
		}

		private void InsertBox(PicklisteForFake pickliste, WarenLagerPlatzForFake box, int benutzerKey, int aktiv = 0)
		{
			InsertItem(pickliste, WmsByLightItemTypForFake.Boxen, box.Name, benutzerKey, aktiv);
		}

		private void InsertItem(PicklisteForFake pickliste, WmsByLightItemTypForFake typ, string cId, int benutzerKey, int aktiv = 0)
		{
			var wmsByLightItem = new WmsByLightItemForFake
			{
				Id = cId,
				BenutzerKey = benutzerKey,
				Typ = typ,
				PicklisteKey = pickliste.Key,
				Aktiv = aktiv
			};

			_items.Add(wmsByLightItem);
		}

		#endregion
	}

	public class WmsByLightItemForFake
	{
		public string Id { get; set; }
		public int BenutzerKey { get; set; }
		public WmsByLightItemTypForFake Typ { get; set; }
		public int PicklisteKey { get; set; }
		public int Aktiv { get; set; }
	}
}
