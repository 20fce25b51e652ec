namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore;
    using CYLATRO.WMS.MobileApp.Data.Services;
    using CYLATRO.WMS.MobileApp.Model.AutoStore;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The <see cref="AutoStoreService"/>.
    /// </summary>
    public class AutoStoreService : RestClientService, IAutoStoreService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoStoreService"/> class.
        /// </summary>
        /// <param name="serviceProvider">The <see cref="CYLATRO.MobileApp.Shared.Core.IServiceProvider"/>.</param>
        public AutoStoreService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// The get all autostore ports async.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{TResult}"/>.</returns>
        public Task<List<AutoStorePort>> GetAllAutoStorePortsAsync(CancellationToken cancellationToken)
        {
            // Returns the task directly without awaiting, so exceptions surface when the caller
            // awaits it and no ConfigureAwait is applied here.
            return GetListAsync<AutoStorePort, MobileAutoStorePortDto>(cancellationToken, "autostore/ports");
        }

        /// <summary>
        /// The get port state async.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="portId">The port id.</param>
        /// <returns>The <see cref="Task{TResult}"/>.</returns>
        public Task<AutoStorePortState> GetPortStateAsync(CancellationToken cancellationToken, int portId)
        {
            return GetObjectAsync<AutoStorePortState, MobileAutoStorePortStateDto>(cancellationToken, $"autostore/port/{portId}/state");
        }

        /// <summary>
        /// The request bin asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="portId">The port id.</param>
        /// <param name="options">The <see cref="AutoStoreRequestBinOptions"/>.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The <see cref="Task{TResult}"/>.</returns>
        public Task<AutoStorePortState> RequestBinAsync(CancellationToken cancellationToken, int portId, AutoStoreRequestBinOptions options, Guid identifier)
        {
            // Each port command posts to its own route under the port id and returns the port
            // state the server reports afterwards.
            string route = $"autostore/port/{portId}/request_bin";
            return PostObjectAsync<AutoStoreRequestBinOptions, MobileAutoStoreRequestBinOptionsDto, AutoStorePortState, MobileAutoStorePortStateDto>(
                cancellationToken,
                route,
                options,
                identifier,
                false);
        }

        /// <summary>
        /// The close bin asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="portId">The port id.</param>
        /// <param name="options">The <see cref="AutoStoreCloseBinOptions"/>.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The <see cref="Task{TResult}"/>.</returns>
        public Task<AutoStorePortState> CloseBinAsync(CancellationToken cancellationToken, int portId, AutoStoreCloseBinOptions options, Guid identifier)
        {
            // Closes only the bin currently at the port; the port itself stays open, unlike
            // ClosePortAsync.
            string route = $"autostore/port/{portId}/close_bin";
            return PostObjectAsync<AutoStoreCloseBinOptions, MobileAutoStoreCloseBinOptionsDto, AutoStorePortState, MobileAutoStorePortStateDto>(
                cancellationToken,
                route,
                options,
                identifier,
                false);
        }

        /// <summary>
        /// The close port asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="portId">The port id.</param>
        /// <param name="options">The <see cref="AutoStoreCloseBinOptions"/>.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The <see cref="Task{TResult}"/>.</returns>
        public Task<AutoStorePortState> ClosePortAsync(CancellationToken cancellationToken, int portId, AutoStoreCloseBinOptions options, Guid identifier)
        {
            // Reuses the close-bin options type for closing the whole port.
            string route = $"autostore/port/{portId}/close";
            return PostObjectAsync<AutoStoreCloseBinOptions, MobileAutoStoreCloseBinOptionsDto, AutoStorePortState, MobileAutoStorePortStateDto>(
                cancellationToken,
                route,
                options,
                identifier,
                false);
        }

        /// <summary>
        /// The close current bin of port and acquire the next asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/>.</param>
        /// <param name="portId">The port id.</param>
        /// <param name="options">The <see cref="AutoStoreWarenBuchung"/>.</param>
        /// <param name="identifier">The identifier.</param>
        /// <returns>The <see cref="Task{TResult}"/>.</returns>
        public Task<AutoStorePortState> CloseCurrentAndGetNextBinAsync(CancellationToken cancellationToken, int portId, AutoStoreWarenBuchung options, Guid identifier)
        {
            // Closing the current bin and requesting the next is one post, so the booking carried
            // in options and the next bin request reach the server together.
            string route = $"autostore/port/{portId}/close_request_bin";
            return PostObjectAsync<AutoStoreWarenBuchung, MobileAutoStoreWarenBuchungDto, AutoStorePortState, MobileAutoStorePortStateDto>(
                cancellationToken,
                route,
                options,
                identifier,
                false);
        }
    }
}
