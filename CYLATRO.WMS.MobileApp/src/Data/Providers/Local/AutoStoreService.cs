/*
 * Serves AutoStore port operations (listing ports, reading one port's state, requesting a bin,
 * closing a bin or a bin with its port) by handing each call to the inherited DataProvider inside
 * DelayedTaskAsync with the caller's cancellation token. Each method returns the
 * AutoStorePortState or port list that DataProvider produces, unchanged, so state is shared only
 * through that provider. The combined close-and-next operation chains two provider calls in one
 * task, closing first and requesting second.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Service;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;

#endregion

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class AutoStoreService : Service,

                                    IAutoStoreService
    {
        private readonly ILogger _logger;

        public AutoStoreService(ISettingsData settingsData, ILocalizationProvider localizationProvider, CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ILogger logger) : base(serviceProvider, settingsData, localizationProvider)
        {
            // A null logger fails construction at once with ArgumentNullException, while the other
            // three arguments go to the base constructor without being checked here.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public Task<List<AutoStorePort>> GetAllAutoStorePortsAsync(CancellationToken cancellationToken)
        {
            return DelayedTaskAsync(cancellationToken, () =>
                                                       {
                                                           // The port list passes through CheckResult before it
                                                           // is returned. GetPortStateAsync and the bin and
                                                           // port methods below return the provider's state
                                                           // without that check.
                                                           List<AutoStorePort> result = DataProvider.GetAllAutoStorePorts();

                                                           CheckResult(result);

                                                           return result;
                                                       });
        }

        public Task<AutoStorePortState> GetPortStateAsync(CancellationToken cancellationToken, int portId)
        {
            // portId goes straight to DataProvider.GetPortState, and this class makes no range or
            // existence check on it.
            return DelayedTaskAsync(cancellationToken, () => { return DataProvider.GetPortState(portId); });
        }

        public Task<AutoStorePortState> RequestBinAsync(CancellationToken     cancellationToken,
                                                        int                   portId,
                                                        AutoStoreRequestBinOptions options,
                                                        Guid                  identifier)
        {
            return DelayedTaskAsync(cancellationToken, () => { return DataProvider.RequestBin(portId, options); });
        }

        public Task<AutoStorePortState> CloseBinAsync(CancellationToken    cancellationToken,
                                                      int                  portId,
                                                      AutoStoreCloseBinOptions options,
                                                      Guid                 identifier)
        {
            return DelayedTaskAsync(cancellationToken, () => { return DataProvider.CloseBin(portId, options); });
        }

        public Task<AutoStorePortState> ClosePortAsync(CancellationToken    cancellationToken,
                                                       int                  portId,
                                                       AutoStoreCloseBinOptions options,
                                                       Guid                 identifier)
        {
            // Takes the same AutoStoreCloseBinOptions as CloseBinAsync but calls
            // DataProvider.CloseBinAndPort instead of CloseBin.
            return DelayedTaskAsync(cancellationToken, () => { return DataProvider.CloseBinAndPort(portId, options); });
        }

        /// <summary>
        /// Closes the bin at the port with the booking's close options and, like the booking
        /// calls, requests the next bin only when NextBinOptions is set.
        /// </summary>
        public Task<AutoStorePortState> CloseCurrentAndGetNextBinAsync(CancellationToken      cancellationToken,
                                                                       int                    portId,
                                                                       AutoStoreWarenBuchung  options,
                                                                       Guid                   identifier)
        {
            return DelayedTaskAsync(cancellationToken, () =>
                                                       {
                                                           // The close always runs first, with
                                                           // options.CloseBinOptions. If options itself is
                                                           // null, this line throws NullReferenceException.
                                                           var state = DataProvider.CloseBin(portId, options.CloseBinOptions);

                                                           // The `is { }` pattern matches only a non-null
                                                           // NextBinOptions. In that case the state from
                                                           // RequestBin replaces the close state; otherwise the
                                                           // close state is returned. For example, a booking
                                                           // whose NextBinOptions is null yields exactly what
                                                           // CloseBin returned.
                                                           return options.NextBinOptions is { } nextBinOptions
                                                               ? DataProvider.RequestBin(portId, nextBinOptions)
                                                               : state;
                                                       });
        }
    }
}
