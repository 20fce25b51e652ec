/*
 * Simulates the serial number lookup: after the response delay, it finds the article by key in
 * DataProvider.ArtikelList and turns each of its serial number strings into a Seriennummer
 * carrying the requested article key.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local;

public class SeriennummerService : Service, ISeriennummerService
{
    #region Constructors

    public SeriennummerService(
        IServiceProvider serviceProvider, 
        ISettingsData settingsData,
        ILocalizationProvider localizationProvider)
        : base(serviceProvider, settingsData, localizationProvider)
    {

    }

    #endregion

    #region ISeriennummerService Members

    public async Task<List<Seriennummer>> GetAllSeriennummerByArtikelAsync(CancellationToken cancellationToken, int artikelId)
    {
        return await DelayedTaskAsync(cancellationToken, () =>
        {
            var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);
            var result = new List<Seriennummer>();
            // An unknown article, or one with no serial numbers, leaves the list empty, and
            // CheckResult then throws NotFoundException instead of returning it.
            if(artikel is {Seriennummern.Count: > 0})
            {
                // artikelId is stored as ArtikelKey; it equals artikel.Key because that is how the
                // article was found.
                result = artikel.Seriennummern.Select(s => new Seriennummer
                                                           {
                                                               ArtikelKey = artikelId,
                                                               Nummer = s
                                                           }).ToList();
            }
            CheckResult(result);
            return result;
        });
    }

    #endregion
}
