/*
 * Books warehouse stock movements (putaway, plus and minus bookings, state changes, relocations,
 * free goods receipt, returns and subset splits) against the in-memory places, articles, orders
 * and returns held by DataProvider. Each public method runs its work as a delegate through
 * DelayedTaskAsync with the caller's token and returns that delegate's result. Most methods first
 * turn a WarenLagerPlatz into a numeric place key, by name lookup when the place is described by
 * name and by its Key otherwise. Failures reach callers as ForbiddenContentException, sometimes
 * carrying a partial result in Content, while DataProvider's action results are unwrapped through
 * CheckActionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
	public class WarenBuchungService : Service, IWarenBuchungService
	{
		public WarenBuchungService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
		{
		}

		/// <summary>
		/// Unwraps an action result and returns ReturnObjekt. It throws only when the result is
		/// unsuccessful and its error code is non-zero, so an unsuccessful result whose error is 0
		/// still returns its ReturnObjekt to the caller.
		/// </summary>
		private TLogType CheckActionResult<TLogType>(ActionResult<TLogType, InputErrorCode> actionResult)
		{
			if (!actionResult.IsSuccessful && (int)actionResult.Error != 0)
			{
				throw DataProvider.CreateForbiddenContentException(actionResult.Error, actionResult);
			}
			return actionResult.ReturnObjekt;
		}

		/// <summary>
		/// Resolves a place by exact, case-sensitive Name equality against
		/// DataProvider.Lagerplaetze and returns the first match. When no place matches, it throws
		/// a ForbiddenContentException rather than returning null, so callers can use .Key
		/// directly.
		/// </summary>
		private WarenLagerPlatzForFake FindLagerPlatzByName(string name)
		{
			WarenLagerPlatzForFake warenLagerPlatzForFake = DataProvider.Lagerplaetze.FirstOrDefault((WarenLagerPlatzForFake l) => l.Name.Equals(name));
			if (warenLagerPlatzForFake == null)
			{
				throw new ForbiddenContentException("Es existiert kein Lagerplatz mit dieser Bezeichnung.");
			}
			return warenLagerPlatzForFake;
		}

		/// <summary>
		/// Asks DataProvider whether booking this article's MHD/Charge onto the place conflicts
		/// with existing stock. Only MhdChargeExist and OtherMhdChargeExist throw; any other code
		/// returns normally. Index carries the resource name, and Content lets a caller attach a
		/// result that was already produced.
		/// </summary>
		private void ThrowMhdChargeHomogeneousException(int platzId, WarenBuchungArtikelInfoWithArtikelKey artikelInfo, bool ignoreWarnings, object content = null)
		{
			InputErrorCode inputErrorCode = DataProvider.CheckMhdChargeHomogeneous(platzId, artikelInfo, CurrentUserName(), ignoreWarnings);
			switch (inputErrorCode)
			{
			case InputErrorCode.MhdChargeExist:
				throw new ForbiddenContentException("Die gleiche MHD/Charge existiert bereits auf einem anderen Platz.")
				{
					Index = "MhdChargeExist",
					Content = content
				};
			case InputErrorCode.OtherMhdChargeExist:
				throw new ForbiddenContentException("Es existiert bereits ein anderes MHD/Charge auf dem Platz.")
				{
					Index = "OtherMhdChargeExist",
					Content = content
				};
			}
		}

		public Task<EinlagerungResult> EinlagerungAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, Einlagerung einlagerung, bool ignoreWarnings, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(cancellationToken, delegate
			{
				// Same place resolution as the other booking methods: by name when
				// IsDescribedByName, otherwise the given Key.
				int platzId = (platz.IsDescribedByName() ? FindLagerPlatzByName(platz.Name).Key : platz.Key);
				EinlagerungForFake einlagerung2 = new EinlagerungForFake
				{
					WarenLagerPlatzKey = platzId
				};
				einlagerung2.AssignValuesFrom(einlagerung);
				// The user name is passed along, and any error code in the action result is turned
				// into an exception by CheckActionResult.
				return CheckActionResult(DataProvider.PerformEinlagerung(einlagerung2, ignoreWarnings, CurrentUserName()));
			});
		}

		public Task<WarenBuchungSuccessfull> PlusbuchungAsync(CancellationToken token, WarenLagerPlatz lagerPlatz, SingleWarenBuchung warenBuchung, bool ignoreWarnings, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(token, delegate
			{
				int platzId = (lagerPlatz.IsDescribedByName() ? FindLagerPlatzByName(lagerPlatz.Name).Key : lagerPlatz.Key);
				// The homogeneity check runs before PerformPlusbuchung, so a MHD/Charge conflict
				// throws before the booking call is made.
				ThrowMhdChargeHomogeneousException(platzId, warenBuchung.ArtikelInfo, ignoreWarnings);
				return DataProvider.PerformPlusbuchung(platzId, warenBuchung);
			});
		}

		public Task<WarenBuchungSuccessfull> MinusbuchungAsync(CancellationToken token, WarenLagerPlatz lagerPlatz, SingleWarenBuchung warenBuchung, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(token, delegate
			{
				int platzId = (lagerPlatz.IsDescribedByName() ? FindLagerPlatzByName(lagerPlatz.Name).Key : lagerPlatz.Key);
				WarenBuchungSuccessfull warenBuchungSuccessfull = DataProvider.PerformMinusbuchung(platzId, warenBuchung);
				// The PermanentInventurPossible flag is set only when all three conditions hold:
				// the current user is "laufendeInventur", the place now has at most one article
				// entry, and the remaining quantity is at most 10. For example, one entry with 8
				// left sets the flag, while 11 left does not. Because the booking has already run,
				// the place is looked up again by key to see its current article count.
				if (CurrentUserName() == "laufendeInventur" && DataProvider.Lagerplaetze.First((WarenLagerPlatzForFake l) => l.Key == platzId).Artikel.Count <= 1 && warenBuchungSuccessfull.MengeAktuell <= new decimal(10))
				{
					warenBuchungSuccessfull.PermanentInventurPossible = true;
				}
				return warenBuchungSuccessfull;
			});
		}

		public Task<WarenBuchungSuccessfull> ArtikelzustandAsync(CancellationToken token, int lagerPlatzKey, int artikelZustand, WarenBuchungArtikelZustand warenBuchung, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(token, delegate
			{
				// The state is set before the homogeneity check, which uses ignoreWarnings false.
				// If the check throws, the exception's Content holds the result of the state
				// change that was already applied.
				WarenBuchungSuccessfull warenBuchungSuccessfull = DataProvider.SetArtikelzustand(lagerPlatzKey, artikelZustand, warenBuchung);
				ThrowMhdChargeHomogeneousException(lagerPlatzKey, warenBuchung.ArtikelInfo, false, warenBuchungSuccessfull);
				return warenBuchungSuccessfull;
			});
		}

		public Task<EinlagerungResult> UmlagerungAsync(CancellationToken cancellationToken, int quellplatzId, WarenLagerPlatz zielplatz, SammelWarenBuchung sammelWarenBuchung, bool ignoreWarnings, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(cancellationToken, delegate
			{
				int zielPlatzKey = (zielplatz.IsDescribedByName() ? FindLagerPlatzByName(zielplatz.Name).Key : zielplatz.Key);
				SammelBuchungActionResult actionResult2 = DataProvider.PerformUmlagerung(quellplatzId, zielPlatzKey, sammelWarenBuchung, ignoreWarnings, CurrentUserName());
				EinlagerungResult einlagerungResult = CheckActionResult(actionResult2);
				// Uses the same rule as MinusbuchungAsync, but counts the article entries on the
				// source place, because that is the place the goods left.
				if (CurrentUserName() == "laufendeInventur" && DataProvider.Lagerplaetze.First((WarenLagerPlatzForFake l) => l.Key == quellplatzId).Artikel.Count <= 1 && einlagerungResult.MengeAktuell <= new decimal(10))
				{
					einlagerungResult.PermanentInventurPossible = true;
				}
				return einlagerungResult;
			});
		}

		public Task<PlatzWarenBuchungSuccessfull> PlatzUmlagerungAsync(CancellationToken cancellationToken, int quellplatzId, WarenLagerPlatz zielplatz, PlatzWarenBuchung platzWarenBuchung, bool ignoreWarnings, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(cancellationToken, delegate
			{
				int zielPlatzKey = (zielplatz.IsDescribedByName() ? FindLagerPlatzByName(zielplatz.Name).Key : zielplatz.Key);
				PlatzWarenBuchungActionResult actionResult = DataProvider.PerformPlatzUmlagerung(quellplatzId, zielPlatzKey, platzWarenBuchung, ignoreWarnings, CurrentUserName());
				return CheckActionResult(actionResult);
			});
		}

		/// <summary>
		/// Removes every article entry from the source place and returns only the target warehouse
		/// key. No stock is added to any place by the code here.
		/// </summary>
		public Task<LagerWarenBuchungSuccessfull> PlatzUmlagerungInLagerAsync(CancellationToken cancellationToken, int quellplatzId, int zielLagerId, LagerWarenBuchung lagerWarenBuchung, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(cancellationToken, delegate
			{
				WarenLagerPlatzForFake warenLagerPlatzForFake = DataProvider.Lagerplaetze.First((WarenLagerPlatzForFake l) => l.Key == quellplatzId);
				warenLagerPlatzForFake.Artikel.Clear();
				return new LagerWarenBuchungSuccessfull
				{
					WarenLagerKey = zielLagerId
				};
			});
		}

		public Task<FreierWareneingangResult> FreierWareneingangAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, Einlagerung einlagerung, bool ignoreWarnings, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(cancellationToken, delegate
			{
				WarenLagerPlatzForFake warenLagerPlatzForFake2 = (platz.IsDescribedByName() ? FindLagerPlatzByName(platz.Name) : null);
				int platzId = warenLagerPlatzForFake2?.Key ?? platz.Key;
				// A non-zero LieferantKey selects the supplier-order path: the goods are recorded
				// on a supplier order and put away in one Einlagerung. Otherwise each article is
				// booked on its own and errors are collected per article.
				if (einlagerung.LieferantKey != 0)
				{
					FreierWareneingangResult freierWareneingangResult2 = new FreierWareneingangResult();
					LieferantenBestellungForFake lieferantenBestellungForFake;
					// A LieferantenBestellungKey of 0 means no existing order, so a new one is
					// created for the supplier. Its number is "BE" followed by the provider's
					// current time formatted to the second as yyyyMMddHHmmss, and its creation and
					// delivery dates are set to that same moment.
					if (einlagerung.LieferantenBestellungKey == 0)
					{
						Lieferant lieferant = DataProvider.Lieferanten.First((Lieferant l) => l.Key == einlagerung.LieferantKey);
						DateTime now = DataProvider.CurrentDateProvider.Now;
						lieferantenBestellungForFake = new LieferantenBestellungForFake
						{
							BestellNr = $"BE{now:yyyyMMddHHmmss}",
							Erstellt = now,
							Lieferdatum = now,
							LieferantenKey = lieferant.Key,
							Lieferant = lieferant.Firma
						};
						DataProvider.AddLieferantenBestellung(lieferantenBestellungForFake);
					}
					else
					{
						lieferantenBestellungForFake = DataProvider.LieferantenBestellungen.First((LieferantenBestellungForFake b) => b.Key == einlagerung.LieferantenBestellungKey);
					}
					freierWareneingangResult2.LieferantenBestellungKey = lieferantenBestellungForFake.Key;
					freierWareneingangResult2.LieferantenBestellungNr = lieferantenBestellungForFake.BestellNr;
					// Each article is appended to the order with Menge and MengeGeliefert both
					// equal to the booked Stueckzahl, so the order line counts as fully delivered.
					lieferantenBestellungForFake.Artikel.AddRange(einlagerung.Artikel.Select(delegate(WarenBuchungArtikelInfoEinlagerung artikelInfo)
					{
						ArtikelForFake artikel = DataProvider.ArtikelList.First((ArtikelForFake a) => a.Key == artikelInfo.Key);
						ArtikelFromBestellung artikelFromBestellung = new ArtikelFromBestellung();
						artikelFromBestellung.AssignValuesFrom(artikel);
						artikelFromBestellung.Menge = artikelInfo.Stueckzahl;
						artikelFromBestellung.MengeGeliefert = artikelInfo.Stueckzahl;
						return artikelFromBestellung;
					}));
					EinlagerungForFake einlagerung3 = new EinlagerungForFake();
					einlagerung3.AssignValuesFrom(einlagerung);
					// The place key and order key are set after AssignValuesFrom, so they win over
					// any values copied from the request.
					einlagerung3.WarenLagerPlatzKey = platzId;
					einlagerung3.LieferantenBestellungKey = lieferantenBestellungForFake.Key;
					SammelBuchungActionResult sammelBuchungActionResult2 = DataProvider.PerformEinlagerung(einlagerung3, ignoreWarnings);
					freierWareneingangResult2.AssignValuesFrom(CheckActionResult(sammelBuchungActionResult2));
					return freierWareneingangResult2;
				}
				// list collects the successful bookings and list2 the per-article errors. Both
				// keep ListIndex, the article's position in einlagerung.Artikel, so the caller can
				// match each entry back to its input line.
				List<EinlagerungSuccesfull> list = new List<EinlagerungSuccesfull>();
				List<ArtikelError> list2 = new List<ArtikelError>();
				warenLagerPlatzForFake2 = warenLagerPlatzForFake2 ?? DataProvider.Lagerplaetze.First((WarenLagerPlatzForFake p) => p.Key == platzId);
				for (int i = 0; i < einlagerung.Artikel.Count; i++)
				{
					WarenBuchungArtikelInfoEinlagerung artikel2 = einlagerung.Artikel[i];
					InputErrorCode inputErrorCode = DataProvider.CheckMhdChargeHomogeneous(platzId, artikel2, CurrentUserName(), ignoreWarnings);
					switch (inputErrorCode)
					{
					// A conflicting MHD/Charge records an error and skips the booking for this
					// article; the loop goes on with the next one.
					case InputErrorCode.MhdChargeExist:
					{
						ArtikelError item = new ArtikelError
						{
							ListIndex = i,
							Key = artikel2.Key,
							ErrorText = "Die gleiche MHD/Charge existiert bereits auf einem anderen Platz.",
							ErrorRessource = "MhdChargeExist"
						};
						list2.Add(item);
						continue;
					}
					case InputErrorCode.OtherMhdChargeExist:
					{
						ArtikelError item2 = new ArtikelError
						{
							ListIndex = i,
							Key = artikel2.Key,
							ErrorText = "Es existiert bereits ein anderes MHD/Charge auf dem Platz.",
							ErrorRessource = "OtherMhdChargeExist"
						};
						list2.Add(item2);
						continue;
					}
					}
					SingleWarenBuchung singleWarenBuchung = new SingleWarenBuchung
					{
						ArtikelInfo = artikel2,
						Kommentar = einlagerung.Kommentar
					};
					try
					{
						WarenBuchungSuccessfull warenBuchungSuccessfull = DataProvider.PerformPlusbuchung(platzId, singleWarenBuchung);
						// HeuteEingelagert keeps one aggregate entry per article key. A new entry
						// starts from the booking result's quantities, while an existing entry has
						// the result's MengeAktuell added to both MengeAktuell and MengeGesammt,
						// and StueckzahlAktuell added to Stueckzahl.
						ArtikelWarehoused artikelWarehoused = DataProvider.HeuteEingelagert.FirstOrDefault((ArtikelWarehoused a) => a.Key == artikel2.Key);
						ArtikelForFake artikelForFake = DataProvider.ArtikelList.First((ArtikelForFake a) => a.Key == artikel2.Key);
						if (artikelWarehoused == null)
						{
							artikelWarehoused = new ArtikelWarehoused();
							artikelWarehoused.AssignValuesFrom(artikelForFake);
							artikelWarehoused.LagerPlatzName = warenBuchungSuccessfull.WarenLagerPlatzName;
							artikelWarehoused.LagerPlatzKey = warenBuchungSuccessfull.WarenLagerPlatzKey;
							artikelWarehoused.MengeAktuell = warenBuchungSuccessfull.MengeAktuell;
							artikelWarehoused.MengeGesammt = warenBuchungSuccessfull.MengeAktuell;
							artikelWarehoused.Stueckzahl = warenBuchungSuccessfull.StueckzahlAktuell;
							DataProvider.HeuteEingelagert.Add(artikelWarehoused);
						}
						else
						{
							artikelWarehoused.MengeAktuell += warenBuchungSuccessfull.MengeAktuell;
							artikelWarehoused.MengeGesammt += warenBuchungSuccessfull.MengeAktuell;
							artikelWarehoused.Stueckzahl += warenBuchungSuccessfull.StueckzahlAktuell;
						}
						// Menge is derived from the booked piece count and its subset values
						// through DataProvider, not taken from the booking result.
						decimal mengeFromStueckzahl = DataProvider.GetMengeFromStueckzahl(artikelForFake, singleWarenBuchung.ArtikelInfo.Stueckzahl, singleWarenBuchung.ArtikelInfo.SubsetValues);
						EinlagerungSuccesfull item3 = new EinlagerungSuccesfull
						{
							ArtikelKey = warenBuchungSuccessfull.ArtikelKey,
							ArtikelNummer = warenBuchungSuccessfull.ArtikelNummer,
							ListIndex = i,
							Menge = mengeFromStueckzahl,
							Stueckzahl = singleWarenBuchung.ArtikelInfo.Stueckzahl
						};
						list.Add(item3);
					}
					catch (ForbiddenContentException ex)
					{
						ArtikelError item4 = new ArtikelError
						{
							ErrorText = ex.Message,
							ListIndex = i
						};
						list2.Add(item4);
					}
					catch (DataProviderException innerException)
					{
						throw new ForbiddenContentException(innerException.Message)
						{
							Content = DataProvider.CreateEinlagerungResult(warenLagerPlatzForFake2, list)
						};
					}
				}
				FreierWareneingangResult freierWareneingangResult = new FreierWareneingangResult();
				// With an empty article list, this returns a result built from an empty success
				// list and an empty error list.
				EinlagerungResult input = DataProvider.CreateEinlagerungResult(warenLagerPlatzForFake2, list);
				input.FehlerBeiArtikelEingabe = list2;
				freierWareneingangResult.AssignValuesFrom(input);
				return freierWareneingangResult;
			});
		}

		public Task<RetoureWarenBuchungSuccessfull> RetoureAsync(CancellationToken cancellationToken, WarenLagerPlatz platz, int auftragId, WarenBuchungRetoure retoure, bool ignoreWarnings, Guid identifier = default(Guid))
		{
			return DelayedTaskAsync(cancellationToken, delegate
			{
				// First throws if no Zustand has the given ArtikelZustandId. The article is
				// resolved for that state and the serial numbers before the place name is checked,
				// and the return position is created or updated before any stock is touched.
				Zustand zustand = DataProvider.ZustandList.First((Zustand z) => z.Key == retoure.ArtikelZustandId);
				ArtikelForFake zustandArtikel = DataProvider.GetOrCreateArtikel(retoure.ArtikelInfo.Key, zustand, retoure.ArtikelInfo.Seriennummern);
				int platzId = (platz.IsDescribedByName() ? FindLagerPlatzByName(platz.Name).Key : platz.Key);
				WarenBuchungArtikelInfoWithSeriennummer artikelInfo = retoure.ArtikelInfo;
				RetourePosForFake retoureForFake = DataProvider.CreateOrUpdateRetoure(auftragId, retoure);
				decimal mengeAktuell = default(decimal);
				WarenLagerPlatzForFake warenLagerPlatzForFake = null;
				// Stock is booked only for states with IsBestandsfuehrung. For other states, the
				// place stays null and MengeAktuell stays 0.
				if (zustand.IsBestandsfuehrung)
				{
					warenLagerPlatzForFake = DataProvider.Lagerplaetze.FirstOrDefault((WarenLagerPlatzForFake l) => l.Key.Equals(platzId));
					if (warenLagerPlatzForFake == null)
					{
						throw new DataProviderException("Lagerplatz nicht gefunden!");
					}
					ThrowMhdChargeHomogeneousException(platzId, artikelInfo, ignoreWarnings);
					// An existing stock entry is reused only when it has the same state article
					// key and the same return position. Its charge must also match, unless the
					// incoming charge is empty, and its MHD date must match, unless the incoming
					// MHD is DateTime.MinValue. If no entry matches, a new one is created for this
					// return position.
					ArtikelAufWarenLagerPlatzItemForFake artikelAufWarenLagerPlatzItemForFake = warenLagerPlatzForFake.Artikel.FirstOrDefault((ArtikelAufWarenLagerPlatzItemForFake a) => a.Key == zustandArtikel.Key && (string.IsNullOrEmpty(artikelInfo.Charge) || a.ChargeNummer == artikelInfo.Charge) && (artikelInfo.Mhd == DateTime.MinValue || a.Mhd.Date.Equals(artikelInfo.Mhd.Date)) && retoureForFake.Equals(a.RetourePos));
					if (artikelAufWarenLagerPlatzItemForFake == null)
					{
						artikelAufWarenLagerPlatzItemForFake = new ArtikelAufWarenLagerPlatzItemForFake();
						artikelAufWarenLagerPlatzItemForFake.AssignValuesFrom(zustandArtikel);
						artikelAufWarenLagerPlatzItemForFake.ChargeNummer = artikelInfo.Charge;
						artikelAufWarenLagerPlatzItemForFake.Mhd = artikelInfo.Mhd;
						artikelAufWarenLagerPlatzItemForFake.WarenLagerPlatz = warenLagerPlatzForFake;
						artikelAufWarenLagerPlatzItemForFake.RetourePos = retoureForFake;
						warenLagerPlatzForFake.Artikel.Add(artikelAufWarenLagerPlatzItemForFake);
					}
					// The returned piece count is added to the entry's MengeAktuell. For example,
					// an entry holding 3 with 2 returned reports 5.
					artikelAufWarenLagerPlatzItemForFake.MengeAktuell += artikelInfo.Stueckzahl;
					mengeAktuell = artikelAufWarenLagerPlatzItemForFake.MengeAktuell;
				}
				// The place key maps as follows: null becomes 0, a key of 0 becomes 1, and any
				// other key is kept. The Retoure returned is the first return that has a position
				// with this position's key, or null if none has.
				return new RetoureWarenBuchungSuccessfull
				{
					WarenLagerPlatzKey = ((warenLagerPlatzForFake?.Key == 0) ? 1 : (warenLagerPlatzForFake?.Key ?? 0)),
					WarenLagerPlatzName = warenLagerPlatzForFake?.Name,
					ArtikelKey = zustandArtikel.Key,
					ArtikelNummer = zustandArtikel.Nummer,
					MengeAktuell = mengeAktuell,
					Retoure = DataProvider.RetoureList.FirstOrDefault((RetoureForFake r) => r.Positionen.Any((RetourePosForFake p) => p.Key == retoureForFake.Key))
				};
			});
		}

		public Task<SubsetSplitSuccessfull> TeilmengeZuschneidenAsync(CancellationToken token, int lagerPlatzId, SubsetSplit subsetSplit, Guid identifier = default(Guid))
		{
			// Delegates the split of a subset entirely to DataProvider for the given place and
			// returns its result unchanged.
			return DelayedTaskAsync(token, () => DataProvider.TeilmengeZuschneiden(lagerPlatzId, subsetSplit));
		}
	}
}
