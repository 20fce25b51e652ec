/*
 * Changes the type of a single storage location in one warehouse, either to flagged-for-transfer
 * or to automatic, by handing the request to the location repository. The warehouse key sits in a
 * field that starts as a new key and is replaced through SetWarehouseId, which the application
 * service calls whenever its own warehouse changes. IsInitialized reports whether that has
 * happened. Disposal also disposes the injected repository.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.WMS.Domain.Contracts.Warenlagerplatz;
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Keys;
using CYLATRO.Shared.Patterns.Disposable;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain.Contracts.WMS.ApplicationService;

namespace CYLATRO.WMS.Domain.WarenlagerPlatz
{
    /// <summary>
    /// The warenlager platz service.
    /// </summary>
    public sealed class WmsWarehouseLocationService : DisposableBase, IWmsWarehouseLocationService
    {
        private readonly IWarenlagerPlatzRepository _warenlagerPlatzRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="WmsWarehouseLocationService"/> class.
        /// </summary>
        /// <param name="applicationContext">The application context.</param>
        public WmsWarehouseLocationService(IApplicationContext       applicationContext,
                                           IWarenlagerPlatzRepository warenlagerPlatzRepository)
        {
            _warenlagerPlatzRepository = warenlagerPlatzRepository;
        }

        /// <summary>
        /// Starts as a new, unset key, so IsInitialized stays false until SetWarehouseId replaces
        /// it.
        /// </summary>
        private WarenlagerKey _warehouseId = new WarenlagerKey();

        /// <inheritdoc />
        public bool IsInitialized => !_warehouseId.IsNew();

        /// <inheritdoc />
        public void SetWarehouseId(WarenlagerKey warehouseId) => _warehouseId = warehouseId;

        /// <inheritdoc />
        public async Task<bool> ChangeWarehouseLocationTypeToTransferAsync(WarenLagerPlatzKey locationId, CancellationToken cancellationToken = default)
        {
            // The key guard runs before the repository call, so a null or new location key never
            // reaches the update.
            locationId.ThrowArgumentExceptionIfNullOrNew(nameof(locationId));

            // Sends the warehouse key as it is currently set, so SetWarehouseId has to run first
            // for the update to target a real warehouse. The transfer change passes
            // May<bool>(true), while the automatic change passes May<bool>(false).
            return await _warenlagerPlatzRepository
                        .UpdateWarehouseLocationTypAsync(_warehouseId,
                                                         locationId,
                                                         WarenlagerPlatzTyp.FlaggedForTransfer,
                                                         new May<bool>(true),
                                                         cancellationToken);
        }

        /// <inheritdoc />
        public async Task<bool> ChangeWarehouseLocationTypeToAutomaticAsync(WarenLagerPlatzKey locationId, CancellationToken cancellationToken = default)
        {
            locationId.ThrowArgumentExceptionIfNullOrNew(nameof(locationId));

            return await _warenlagerPlatzRepository
                        .UpdateWarehouseLocationTypAsync(_warehouseId,
                                                         locationId,
                                                         WarenlagerPlatzTyp.Auto,
                                                         new May<bool>(false),
                                                         cancellationToken);
        }

        /// <inheritdoc />
        protected override void DisposeManaged()
        {
            // The repository is disposed here, before the base class finishes its own disposal.
            _warenlagerPlatzRepository.Dispose();

            base.DisposeManaged();
        }
    }
}
