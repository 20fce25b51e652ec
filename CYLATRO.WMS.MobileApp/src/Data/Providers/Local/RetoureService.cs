/*
 * Simulates the returns endpoints against in-memory data: it searches orders with a past delivery
 * date for return candidates, deletes a single return position, and resets a whole return. Each
 * public method runs its body through the inherited DelayedTaskAsync, so it first waits the
 * configured response delay and honours cancellation, and the decimal properties of its result are
 * rescaled before it is returned. Deleting and resetting also remove the linked stock entries from
 * every Lagerplatz in DataProvider.Lagerplaetze. RetoureList, the positions and the storage places
 * therefore stay changed for later calls.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local;

public class RetoureService : Service, IRetoureService
{
    #region Constructors

    /// <summary>
    /// Only forwards its dependencies; the base constructor throws ArgumentNullException for any
    /// null argument.
    /// </summary>
    public RetoureService(
        CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, 
        ISettingsData settingsData,
        ILocalizationProvider localizationProvider)
        : base(serviceProvider, settingsData, localizationProvider)
    {

    }

    #endregion

    #region IRetoureService Members

    /// <summary>
    /// Rebuilds the order's Children on each call from every return in RetoureList whose AuftragId
    /// equals the order Key, casting each to Retoure, and then appends the order to the result
    /// list.
    /// </summary>
    private void AddAuftrag(AuftragForFake auftrag, List<Auftrag> result)
    {
        auftrag.Children = DataProvider.RetoureList
            .Where(r => r.AuftragId == auftrag.Key)
            .Select(r => (Retoure)r).ToList();
        result.Add(auftrag);
    }

    /// <summary>
    /// With Exact, a value matches only if it is fully equal; every other match mode tests by
    /// prefix with StartsWith. The method returns true at the first hit and false for an empty
    /// array. For example, the keyword "RE1" matches "RE100" by prefix but not exactly.
    /// </summary>
    private bool MatchAnyValue(string searchKeyWord, InfoSearchMatch match, params string[] compareValues)
    {
        return match switch
               {
                   InfoSearchMatch.Exact => compareValues.Any(v => v.Equals(searchKeyWord)),
                   _ => compareValues.Any(v => v.StartsWith(searchKeyWord))
               };
    }

    /// <summary>
    /// Each enabled search type is tested on its own, so an order that matches in two types is
    /// added twice and also counts twice for paging. start and length page the combined list, and
    /// an empty page ends in NotFoundException through CheckResult.
    /// </summary>
    public async Task<List<Auftrag>> GetAuftraegeForRetoureAsync(
        CancellationToken cancellationToken, 
        string searchKeyWord, InfoSearchMatch match, InfoSearchType[] types, 
        int start, int length)
    {
        return await DelayedTaskAsync(cancellationToken, () =>
        {
            var tmpAuftrag = new List<Auftrag>();

            foreach (var auftrag in DataProvider.Auftraege)
            {
                // DateTime.MinValue counts as no delivery date. Such orders are skipped, and so
                // are orders delivered at or after the simulated current time.
                if (auftrag.Lieferdatum > DateTime.MinValue && auftrag.Lieferdatum < DataProvider.CurrentDateProvider.Now)
                {
                    if (types.Contains(InfoSearchType.Auftrag))
                    {
                        // Uses the Children already stored on the order. AddAuftrag refreshes them
                        // only after a match, so a return added since then is found only if an
                        // earlier search refreshed the list.
                        var orderIds = auftrag.Children.Select(r => r.RetourenNr).ToList();
                        orderIds.Add(auftrag.AuftragsNr);
                        if (MatchAnyValue(searchKeyWord, match, orderIds.ToArray()))
                        {
                            AddAuftrag(auftrag, tmpAuftrag);
                        }
                    }

                    if (types.Contains(InfoSearchType.Kunde) &&
                        MatchAnyValue(searchKeyWord, match, auftrag.Kundenname))
                    {
                        AddAuftrag(auftrag, tmpAuftrag);
                    }

                    if (types.Contains(InfoSearchType.Artikel))
                    {
                        // Flattens the article name and barcode of every position into one array,
                        // so a hit in any position selects the whole order.
                        if (MatchAnyValue(searchKeyWord, match, auftrag.Positionen.SelectMany(a => new[]
                        {
                            a.Artikel.Name,
                            a.Artikel.Barcode,
                            a.Artikel.Barcode
                        }).ToArray()))
                        {
                            AddAuftrag(auftrag, tmpAuftrag);
                        }
                    }
                }
            }

            // With start 10 and length 5, the 11th to 15th collected entries are returned. A start
            // beyond the count yields an empty list, which CheckResult rejects.
            var result = tmpAuftrag.Skip(start).Take(length).ToList();
            CheckResult(result);

            return result;
        });
    }

    /// <summary>
    /// Finds the return that holds the position with retourePosKey and removes that position; once
    /// no positions are left, the whole return is removed from RetoureList. Every stock entry in
    /// any Lagerplatz linked to that position is removed, and its MengeAktuell is added to
    /// AusgebuchteMenge.
    /// </summary>
    public async Task<DeleteRetoureResult> DeleteRetoureAsync(CancellationToken cancellationToken, int retourePosKey)
    {
        return await DelayedTaskAsync(cancellationToken, () =>
                                                         {
                                                             // suche passende Retouren
                                                             var retoure = DataProvider
                                                                .RetoureList.FirstOrDefault(r => r.Positionen.Any(p => p.Key == retourePosKey));
                                                             var retourePos = retoure?.Positionen.FirstOrDefault(p => p.Key == retourePosKey);
                                                             var result = new DeleteRetoureResult();
                                                             // The null check on retourePos also covers retoure,
                                                             // because retourePos can only be non-null when a
                                                             // return was found.
                                                             if (retourePos != null && retoure.Positionen.Remove(retourePos))
                                                             {
                                                                 if (retoure.Positionen.Count == 0)
                                                                 {
                                                                     DataProvider.RetoureList.Remove(retoure);
                                                                     // The deleted return key is reported only when the
                                                                     // simulated server version is at least DeleteRetoureResult;
                                                                     // older versions leave it unset.
                                                                     if (DataProvider.ServerVersionStatus >= ServerVersionStatus.DeleteRetoureResult)
                                                                     {
                                                                         result.DeletedRetoureKey = retoure.Key;
                                                                     }
                                                                 }
                                                                 // Runs whether or not the return itself was removed.
                                                                 // For example, two linked entries with MengeAktuell
                                                                 // 2 and 3 give an AusgebuchteMenge of 5.
                                                                 DataProvider.Lagerplaetze.ForEach(l =>
                                                                                                   {
                                                                                                       l.Artikel.RemoveAll(
                                                                                                           a =>
                                                                                                           {
                                                                                                               // Entries without RetourePos compare null with the
                                                                                                               // key and never match.
                                                                                                               var matches = a.RetourePos?.Key == retourePos.Key;
                                                                                                               if (matches)
                                                                                                               {
                                                                                                                   result.AusgebuchteMenge += a.MengeAktuell;
                                                                                                               }
                                                                                                               return matches;      
                                                                                                           }
                                                                                                       );
                                                                                                   });
                                                                 return result;
                                                             }
                                                             
                                                             // Reached when no return holds the key and also when
                                                             // Remove reports failure.
                                                             throw new ForbiddenContentException("keine Retoure gefunden.");
                                                         });
    }

    /// <summary>
    /// Ausgebuchte Menge der Retoure an den Retouren Lagerplatz zurückliefern
    /// </summary>
    public async Task<decimal> ResetRetoureAsync(CancellationToken cancellationToken, int retoureKey, Guid identifier)
    {
        // Puts the return back into status Angelegt, gives every position the reason named "Keine
        // Angabe" and clears its Zustand. It then removes all Lagerplatz stock entries linked to
        // any of its positions and returns the summed MengeAktuell of those entries.
        return await DelayedTaskAsync(cancellationToken, () =>
        {
            var retoure = DataProvider.RetoureList.FirstOrDefault(r => r.Key == retoureKey);
            if(retoure is not null)
            {
                decimal ausgebuchteMenge = default;
                // First throws InvalidOperationException when no reason has exactly that name; the
                // lookup happens before any change, so the return is then left untouched.
                var grund = DataProvider.ReturnReasonList.First(r => r.Name.Equals("Keine Angabe"));
                retoure.StatusTyp = RetourenStatusTyp.Angelegt;
                retoure.Positionen.ForEach(pos =>
                {
                    pos.Grund = grund;
                    pos.Zustand = null;
                    DataProvider.Lagerplaetze.ForEach(l =>
                    {
                        l.Artikel.RemoveAll(a =>
                                            {
                                                var result = a.RetourePos?.Key == pos.Key;
                                                if (result)
                                                {
                                                    // Accumulates across all positions, so the returned
                                                    // amount covers the whole return and not just one
                                                    // position.
                                                    ausgebuchteMenge += a.MengeAktuell;
                                                }
                                                return result;
                                            });
                    });
                });
                return ausgebuchteMenge;
            }

            // An unknown retoureKey ends here, and nothing is changed.
            throw new ForbiddenContentException("keine Retoure gefunden.");
        });
    }

    #endregion
}
