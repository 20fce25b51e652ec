/*
 * Manages each article's default storage place (Vorgabe) in DataProvider's data, where every place
 * lists its default articles in VorgabeArtikel. Each call runs through DelayedTaskAsync. Change
 * and delete first remove the article from every place's list before any new default is added.
 * Reads, including the result of a change, are built by DataProvider.GetVorgabeByArtikel.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class VorgabeplatzService : Service, IVorgabeplatzService
    {
        public VorgabeplatzService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        /// <summary>
        /// Returns what GetVorgabeByArtikel builds for the article and changes no data.
        /// </summary>
        public async Task<Vorgabe> FindVorgabeplatzByArtikelAsync(
            CancellationToken cancellationToken,
            int artikelId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                return DataProvider.GetVorgabeByArtikel(artikelId);
            });
        }

        /// <summary>
        /// A named place takes priority over an area. When LagerPlatzName is set, only that place
        /// gets the article. Otherwise, an area key other than 0 puts the article on every place of
        /// that area. With neither set, the call only clears the default. The result is re-read
        /// afterwards, so it shows the stored state rather than the argument.
        /// </summary>
        public async Task<Vorgabe> ChangeVorgabeplatzAsync(
            CancellationToken cancellationToken,
            int artikelId,
            Vorgabe vorgabe,
            Guid identifier)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Article and place are looked up before the old defaults are cleared, so an
                // unknown place answers not found and the article keeps its default.
                var vorgabeArtikel = DataProvider.ArtikelList
                    .First(a => a.Key == artikelId);
                // An unknown artikelId has already made First throw before any place changed. An
                // empty or null place name skips the lookup and leaves the area check to decide.
                var vorgabePlatz = string.IsNullOrEmpty(vorgabe.LagerPlatzName) ? null
                    : CheckResult(DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name == vorgabe.LagerPlatzName));

                // Clears every place that holds the article as a default. Only this article is
                // removed from each VorgabeArtikel list, so other articles' defaults stay. The
                // inner loop goes over a copy of the list so removing does not disturb the
                // enumeration.
                foreach (var lagerPlatz in DataProvider.Lagerplaetze)
                {
                    foreach (var artikel in lagerPlatz.VorgabeArtikel.ToList())
                    {
                        if (artikel.Key == artikelId)
                        {
                            lagerPlatz.VorgabeArtikel.Remove(artikel);
                        }
                    }
                }

                if (vorgabePlatz != null)
                {
                    vorgabePlatz.VorgabeArtikel.Add(vorgabeArtikel);
                }
                else if ((vorgabe.LagerBereich?.Key ?? 0) != 0)
                {
                    // First throws when no area has the given key, and by then the old defaults
                    // have already been removed.
                    var lagerBereich = DataProvider.WarenLagerBereiche
                        .First(w => w.Key == vorgabe.LagerBereich?.Key);

                    foreach (var lagerplatz in lagerBereich.LagerPlaetze)
                    {
                        lagerplatz.VorgabeArtikel.Add(vorgabeArtikel);
                    }
                }

                return DataProvider.GetVorgabeByArtikel(artikelId);
            });
        }

        /// <summary>
        /// Runs the same removal loop as ChangeVorgabeplatzAsync and returns true even when no
        /// place held the article.
        /// </summary>
        public async Task<bool> DeleteVorgabeplatzAsync(
            CancellationToken cancellationToken,
            int artikelId)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                foreach (var lagerPlatz in DataProvider.Lagerplaetze)
                {
                    foreach (var artikel in lagerPlatz.VorgabeArtikel.ToList())
                    {
                        if (artikel.Key == artikelId)
                        {
                            lagerPlatz.VorgabeArtikel.Remove(artikel);
                        }
                    }
                }

                return true;
            });
        }
    }
}
