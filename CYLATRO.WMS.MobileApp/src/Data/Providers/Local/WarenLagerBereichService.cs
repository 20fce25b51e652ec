/*
 * Returns the list of warehouse areas asynchronously. The delegate passed to the inherited
 * DelayedTaskAsync reads DataProvider.WarenLagerBereiche and converts each entry to
 * WarenLagerBereich.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local {
    public class WarenLagerBereichService :Service, IWarenLagerBereichService {
        public WarenLagerBereichService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider) { }

        /// <summary>
        /// Holt alle Lagerbereiche
        /// </summary>
        public async Task<List<WarenLagerBereich>> GetAllLagerBereicheAsync(CancellationToken cancellationToken)
        {
            // ToList runs inside the delegate, so the conversion happens when DelayedTaskAsync
            // invokes it, and the caller gets a finished list rather than a deferred query.
            return await DelayedTaskAsync(cancellationToken, () => DataProvider.WarenLagerBereiche.Select(b=>(WarenLagerBereich)b).ToList());
        }
    }
}
