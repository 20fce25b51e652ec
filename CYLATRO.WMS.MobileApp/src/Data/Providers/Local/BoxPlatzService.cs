/*
 * Answers box-place queries (all boxes of a storage place or picking cart, one box by key or by
 * name, boxes holding an article) and swaps two boxes, each through DelayedTaskAsync with the
 * caller's token and the data of the inherited DataProvider. The single-box and article lookups
 * pass what DataProvider finds through CheckResult before projecting it into the BoxPlatzAllInfo,
 * BoxPlatz or BoxPlatzArtikel shapes that callers receive. The listing for a place uses LINQ First
 * and so throws when a key has no match. The swap turns any provider error code other than None
 * into a DataProviderException. Platz is a short alias for WarenLagerPlatzForFake, the box type
 * that DataProvider hands back.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Result.ActionResults;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;

using Platz = CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatzForFake;

#endregion

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class BoxPlatzService : Service,

                                   IBoxPlatzService
    {
        /// <summary>
        /// Passes the three dependencies to the base Service in the order it expects; this class
        /// keeps no state of its own.
        /// </summary>
        public BoxPlatzService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        #region Implementation of IBoxPlatzService

        /// <inheritdoc />
        public async Task<List<BoxPlatzAllInfo>> GetBoxenInfoForLagerPlatzAsync(CancellationToken cancellationToken, int platzId)
        {
            return await DelayedTaskAsync(cancellationToken,
                                          () =>
                                          {
                                              // platzId is first compared with the single
                                              // BoxenPlatz, and only when it differs is it looked
                                              // up among the picking carts. A cart sharing that
                                              // key would therefore never be reached.
                                              if (DataProvider.BoxenPlatz.Key == platzId)
                                              {
                                                  // Each box becomes a BoxPlatzAllInfo that carries
                                                  // its parent's key and name. Bestellung holds the
                                                  // AuftragsNr of the linked order only when
                                                  // BestellungKey is above zero (0 or a negative key
                                                  // gives null), and First throws if no order in
                                                  // DataProvider.Auftraege has that key. IstMengeInBox
                                                  // comes from MengeAktuell(), while SollMengeInBox is
                                                  // copied as stored.
                                                  return DataProvider.BoxenPlatz.Boxen.Select(p => new BoxPlatzAllInfo
                                                                                                   {
                                                                                                       Key                = p.Key,
                                                                                                       BoxPlatzId         = p.Name,
                                                                                                       WarenLagerPlatzKey = DataProvider.BoxenPlatz.Key,
                                                                                                       WarenlagerPlatz    = DataProvider.BoxenPlatz.Name,
                                                                                                       Bestellung         = p.BestellungKey > 0 ? DataProvider.Auftraege.First(b => b.Key == p.BestellungKey).AuftragsNr : null,
                                                                                                       SollMengeInBox     = p.SollMengeInBox,
                                                                                                       IstMengeInBox      = p.MengeAktuell(),
                                                                                                       Status             = p.BoxPlatzStatus,
                                                                                                       Info               = p.BoxPlatzInfo
                                                                                                   }).ToList();
                                              }

                                              // First throws InvalidOperationException when no
                                              // picking cart has the key, so an unknown platzId
                                              // fails instead of returning an empty list.
                                              KommissionierwagenForFake wagen = DataProvider.Kommissionierwagen.First(k => k.Key == platzId);

                                              // Same projection as for the BoxenPlatz, with the
                                              // cart as the parent.
                                              return wagen.Boxen.Select(p => new BoxPlatzAllInfo
                                                                             {
                                                                                 Key                = p.Key,
                                                                                 BoxPlatzId         = p.Name,
                                                                                 WarenLagerPlatzKey = wagen.Key,
                                                                                 WarenlagerPlatz    = wagen.Name,
                                                                                 Bestellung         = p.BestellungKey > 0 ? DataProvider.Auftraege.First(b => b.Key == p.BestellungKey).AuftragsNr : null,
                                                                                 SollMengeInBox     = p.SollMengeInBox,
                                                                                 IstMengeInBox      = p.MengeAktuell(),
                                                                                 Status             = p.BoxPlatzStatus,
                                                                                 Info               = p.BoxPlatzInfo
                                                                             }).ToList();
                                          });
        }

        /// <inheritdoc />
        public async Task<BoxPlatzAllInfo> FindBoxByIdAsync(CancellationToken cancellationToken, int boxId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 // GetBoxPlatzAllInfo is searched by box key, and its
                                                                 // result is returned as it is after CheckResult.
                                                                 BoxPlatzAllInfo result = DataProvider.GetBoxPlatzAllInfo(b => b.Key == boxId);

                                                                 CheckResult(result);

                                                                 return result;
                                                             });
        }

        /// <inheritdoc />
        public async Task<BoxPlatz> FindBoxByNameAsync(CancellationToken cancellationToken, string name, int boxenPlatzId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 // waagenscan
                                                                 if (boxenPlatzId > 0)
                                                                 {
                                                                     // A positive boxenPlatzId marks a scan at a scale.
                                                                     // The box is found by name and accepted only when
                                                                     // its WarenLagerPlatzKey equals that id; for
                                                                     // example, box B1 on place 7 is returned for
                                                                     // boxenPlatzId 7 but not for 8.
                                                                     BoxPlatzAllInfo boxenInWaagen = DataProvider.GetBoxPlatzAllInfo(b => b.Name == name);

                                                                     if (boxenInWaagen != null && boxenInWaagen.WarenLagerPlatzKey == boxenPlatzId)
                                                                     {
                                                                         return boxenInWaagen;
                                                                     }

                                                                     // wenn falsche box aus anderer Waage gescannt wurde
                                                                     CheckResult<object>(null);
                                                                 }

                                                                 // andere funktionen zb umlagerung
                                                                 Platz platz = DataProvider.GetBox(b => b.Name == name);

                                                                 // This path is reached directly when boxenPlatzId is
                                                                 // zero or negative, and after the null check above
                                                                 // only if CheckResult returns. A name that matches
                                                                 // no box is passed to CheckResult here.
                                                                 CheckResult(platz);

                                                                 // Only Key and BoxPlatzId are filled, so callers on
                                                                 // this path get no place, quantity or status data.
                                                                 return new BoxPlatz
                                                                        {
                                                                            Key        = platz.Key,
                                                                            BoxPlatzId = platz.Name
                                                                        };
                                                             });
        }

        /// <inheritdoc />
        public async Task<List<BoxPlatzArtikel>> FindBoxByArtikelAsync(CancellationToken cancellationToken, int artikelId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 // A box qualifies when any entry in its Artikel
                                                                 // collection has the key artikelId.
                                                                 List<Platz> result = DataProvider.GetBoxen(b => b.Artikel.Any(a => a.Key == artikelId));

                                                                 CheckResult(result);

                                                                 // IstMengeInBox is the count of all entries in the
                                                                 // box's Artikel collection, not only those for
                                                                 // artikelId. A box with entries for articles 5, 5
                                                                 // and 9 reports 3 when searched for 5.
                                                                 return result.Select(b => new BoxPlatzArtikel
                                                                                           {
                                                                                               Key          = b.Key,
                                                                                               BoxPlatzId   = b.Name,
                                                                                               IstMengeInBox = b.Artikel.Count
                                                                                           }).ToList();
                                                             });
        }

        /// <inheritdoc />
        public Task<BoxenTauschenResult> BoxenTauschenAsync(CancellationToken cancellationToken, int firstBoxId, int secondBoxId)
        {
            return DelayedTaskAsync(cancellationToken, () =>
                                                       {
                                                           // DataProvider.BoxenTauschen performs the swap
                                                           // itself; this method only checks the result.
                                                           BoxenTauschenActionResult result = DataProvider.BoxenTauschen(firstBoxId, secondBoxId);

                                                           // Any code other than InputErrorCode.None raises
                                                           // DataProviderException with the code in its
                                                           // message, so ReturnObjekt is returned only when the
                                                           // error code is None.
                                                           if (result.Error != InputErrorCode.None)
                                                           {
                                                               throw new DataProviderException($"Fehler beim Boxen tauschen: {result.Error}");
                                                           }

                                                           return result.ReturnObjekt;
                                                       });
        }

        #endregion
    }
}
