/*
 * Serves warehouse options and the list of warehouses used for transfers. Options come
 * synchronously from the inherited GetOptions. The warehouse list is returned through the
 * inherited DelayedTaskAsync together with the caller's cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local {

    public class WarenLagerService : Service, IWarenLagerService
    {
        public WarenLagerService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider) { }

        /// <summary>
        /// Holt alle WarenLager Optionen
        /// </summary>
        public ClientWarenLagerOptions GetOptionen() {
            // There is no cancellation token or await here, and the result of GetOptions is passed
            // through unchanged.
            return GetOptions();
        }

        /// <summary>
        /// Holt alle WarenLager
        /// </summary>
        public async Task<List<UmlagerungsWarenLager>> GetAllWarenLagerAsync(CancellationToken cancellationToken) {
            // The delegate returns DataProvider.WarenLager as it is, with no filtering and no new
            // list built here.
            return await DelayedTaskAsync(cancellationToken, () => DataProvider.WarenLager);
        }
    }
}
