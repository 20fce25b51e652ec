/*
 * Answers a replenishment-quantity request from local data. It sums the Menge of every entry
 * DataProvider returns for argument 0 and wraps that total, together with the requested type, in a
 * Nachschubliste. The work runs through the base class's DelayedTaskAsync with the caller's token.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
	public class NachschubService : Service, INachschubService
	{
		public NachschubService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
		{
		}

		public async Task<Nachschubliste> GetNachschublisteMengeAsync(CancellationToken cancellationToken, NachschublisteType type)
		{
			return await DelayedTaskAsync(cancellationToken, () =>
			{
				// Sum over an empty sequence gives 0, so with no entries Menge is 0; entries of 2
				// and 3 give 5. The type does not affect the sum; it is only stored in the result.
				var menge = DataProvider.GetArtikelAufNachschubliste(0).Sum(a => a.Menge);
				return new Nachschubliste(type, menge);
			});
		}
	}
}
