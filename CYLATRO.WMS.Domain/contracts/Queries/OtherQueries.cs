/*
 * Declares read contracts for employee positions, pick lists, returns, packing scans and request
 * contexts: repository and service interfaces, the query classes that carry their inputs,
 * exceptions, and result DTOs. Several query classes hold key types (WarenlagerKey) or nullable
 * keys where the matching repository takes ints, so the values are converted between them. The
 * context interfaces describe the current warehouse, its options, the user and the workstation.
 * GoodsReceiptScreenContextDto repeats their properties under the same names in one object for the
 * goods-receipt screen.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Queries.Abstractions;

namespace CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory
{
    using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;

    public interface IEmployeeLocationQueryRepository
    {
        /// <summary>
        /// Synchronous and composable, unlike the two location methods, which are awaited and may
        /// return null.
        /// </summary>
        IQueryable<ActivityTypeDto> GetActivityTypes();

        /// <summary>The last known position of one employee; null when there is none.</summary>
        Task<IQueryable<IEmployeeLocationItem>?> QueryEmployeeLocationAsync(int warehouseId, int userId, CancellationToken cancellationToken);

        /// <summary>The last known position of each employee, optionally only for the given activity types.</summary>
        Task<IQueryable<IEmployeeLocationItem>?> QueryEmployeeLocationsAsync(int warehouseId, IReadOnlyList<int>? activityTypeIds, CancellationToken cancellationToken);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models
{
    public sealed class ActivityTypeDto
    {
        public int Id { get; set; }

        public string Name { get; set; } = string.Empty;
    }

    /// <summary>Where an employee was last seen, and doing what.</summary>
    public interface IEmployeeLocationItem
    {
        int UserId { get; }

        string UserName { get; }

        WarenLagerPlatzKey BinLocationId { get; }

        int ActivityTypeId { get; }

        DateTime Time { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Queries
{
    using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;

    public sealed class QueryActivityTypesQuery : IQuery<IQueryable<ActivityTypeDto>>
    {
    }

    /// <summary>
    /// WarehouseId is a nullable key here, while QueryEmployeeLocationAsync takes a plain int
    /// warehouseId.
    /// </summary>
    public sealed class QueryEmployeeLocationQuery : IQuery<IQueryable<IEmployeeLocationItem>?>
    {
        public WarenlagerKey? WarehouseId { get; init; }

        public int UserId { get; init; }
    }

    /// <summary>
    /// Matches QueryEmployeeLocationsAsync, except that the warehouse is a nullable key rather than
    /// an int.
    /// </summary>
    public sealed class QueryEmployeeLocationsQuery : IQuery<IQueryable<IEmployeeLocationItem>?>
    {
        public WarenlagerKey? WarehouseId { get; init; }

        public IReadOnlyList<int>? ActivityTypeIds { get; init; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Picklists
{
    using CYLATRO.WMS.Domain.Contracts.Picklists.Queries;

    public interface IPicklistQueryRepository
    {
        /// <summary>
        /// Takes the whole query object instead of unpacked values and returns a finished list.
        /// </summary>
        Task<IReadOnlyList<IPickListWithGeneralPositionInfoItem>> QueryOpenPicklistsAsync(QueryOpenPicklistsQuery query, CancellationToken cancellationToken);

        /// <summary>
        /// Has no filter parameters, and QueryPicklistsQuery has no properties, so any narrowing is
        /// applied to the returned IQueryable.
        /// </summary>
        IQueryable<IPickListListItem> QueryPicklists();
    }

    public interface IPickListListItem
    {
        PicklisteKey PicklistId { get; }

        WarenlagerKey WarehouseId { get; }

        string Number { get; }

        int Status { get; }
    }

    /// <summary>An open pick list with the totals of its positions.</summary>
    public interface IPickListWithGeneralPositionInfoItem : IPickListListItem
    {
        int PositionCount { get; }

        int OpenPositionCount { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Picklists.Queries
{
    public sealed class QueryOpenPicklistsQuery : IQuery<IReadOnlyList<CYLATRO.WMS.Domain.Contracts.Picklists.IPickListWithGeneralPositionInfoItem>>
    {
        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();
    }

    public sealed class QueryPicklistsQuery : IQuery<IQueryable<CYLATRO.WMS.Domain.Contracts.Picklists.IPickListListItem>>
    {
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Returns
{
    public interface IReturnStatusRepository
    {
        Task<bool> IsReturnRegisteredAsync(int returnKey, CancellationToken cancellationToken);
    }

    /// <summary>An order position a return could be booked against.</summary>
    public sealed class BookingCandidateDto
    {
        public int OrderPositionKey { get; init; }

        public decimal Quantity { get; init; }

        public decimal OpenQuantity { get; init; }
    }

    /// <summary>
    /// What the caller does next: nothing open, ask the user, or book the auto-selected position (key 0 =
    /// none).
    /// </summary>
    public sealed class BookingCandidateResolutionDto
    {
        /// <summary>
        /// The three outcomes in the summary are carried as separate flags and a key rather than
        /// one value.
        /// </summary>
        public bool NoOpenPosition { get; init; }

        public bool RequiresDialog { get; init; }

        public int AutoSelectedOrderPositionKey { get; init; }

        public bool ExceedsOpenQuantity { get; init; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Returns.Queries
{
    using CYLATRO.WMS.Domain.Contracts.Returns;

    public sealed class IsReturnRegisteredQuery : IQuery<bool>
    {
        public int ReturnKey { get; init; }
    }

    public sealed class ResolveBookingCandidateQuery : IQuery<BookingCandidateResolutionDto>
    {
        /// <summary>
        /// Defaults to an empty array, so a query built without candidates holds an empty list
        /// rather than null.
        /// </summary>
        public IReadOnlyList<BookingCandidateDto> Candidates { get; init; } = Array.Empty<BookingCandidateDto>();

        public decimal RequestedQuantity { get; init; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Verpacken
{
    using CYLATRO.WMS.Domain.Contracts.Verpacken.Queries;
    using CYLATRO.WMS.Domain.Contracts.Verpacken.Results;

    /// <summary>A pick list matching a scan, with its first order.</summary>
    public interface IPicklisteScanItem
    {
        int kPickliste { get; }

        string cPicklisteNr { get; }

        int kAuftrag { get; }

        int AnzahlAuftraege { get; }
    }

    public interface IBoxenRepository
    {
        /// <summary>Throws <see cref="NoPicklisteForNrException"/> when no pick list has the number.</summary>
        Task<PicklisteKey> FindPicklisteByNrAsync(string picklisteNr, CancellationToken cancellationToken);

        Task<PicklisteKey> FindPicklisteByPickingTrolleyNameAsync(string pickingTrolleyName, CancellationToken cancellationToken);

        /// <summary>
        /// The trailing four parameters match ResolvePicklistenIdentifikationQuery's properties
        /// Eingabe, KWarenLager, IsAdmin and KBenutzer.
        /// </summary>
        Task<IReadOnlyList<IPicklisteScanItem>> GetPicklisteByStatusForBenutzerAsync(string eingabe, int kWarenLager, bool isAdmin, int kBenutzer, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same parameters as GetPicklisteByStatusForBenutzerAsync and returns the same
        /// item shape.
        /// </summary>
        Task<IReadOnlyList<IPicklisteScanItem>> GetPicklisteByPickingTrolleyIdAsync(string eingabe, int kWarenLager, bool isAdmin, int kBenutzer, CancellationToken cancellationToken);
    }

    public interface IFindPicklisteForBoxScanService
    {
        /// <summary>
        /// The token is optional and defaults to none.
        /// </summary>
        Task<PicklisteKey> FindAsync(FindPicklisteForBoxScanQuery query, CancellationToken cancellationToken = default);
    }

    public interface IResolvePicklistenIdentifikationService
    {
        Task<ResolvePicklistenIdentifikationResult> ResolveAsync(ResolvePicklistenIdentifikationQuery query, CancellationToken cancellationToken = default);
    }

    public sealed class NoPicklisteForNrException : Exception
    {
        /// <summary>
        /// Leaves the message at the Exception default.
        /// </summary>
        public NoPicklisteForNrException()
        {
        }

        public NoPicklisteForNrException(string picklisteNr)
            : base($"No pick list has the number '{picklisteNr}'.")
        {
        }
    }

    public sealed class NoPicklistForScanInputException : Exception
    {
        public NoPicklistForScanInputException()
        {
        }

        public NoPicklistForScanInputException(string scanInput)
            : base($"No pick list matches the scan '{scanInput}'.")
        {
            // Only this constructor sets ScanInput; the parameterless one leaves it at the
            // empty-string initializer.
            ScanInput = scanInput;
        }

        public string ScanInput { get; } = string.Empty;
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Verpacken.Queries
{
    using CYLATRO.WMS.Domain.Contracts.Verpacken.Results;

    /// <summary>
    /// Resolves to a PicklisteKey rather than a list, so a failure is reported through an
    /// exception.
    /// </summary>
    public sealed class FindPicklisteForBoxScanQuery : IQuery<PicklisteKey>
    {
        public string ScanInput { get; init; } = string.Empty;
    }

    public sealed class ResolvePicklistenIdentifikationQuery : IQuery<ResolvePicklistenIdentifikationResult>
    {
        public string Eingabe { get; init; } = string.Empty;

        public int KWarenLager { get; init; }

        public bool IsAdmin { get; init; }

        public int KBenutzer { get; init; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Verpacken.Results
{
    /// <summary>
    /// Its fields match one IPicklisteScanItem: KPickliste to kPickliste, PicklisteNr to
    /// cPicklisteNr, KAuftrag to kAuftrag and AnzahlAuftraege as is.
    /// </summary>
    public sealed class ResolvePicklistenIdentifikationResult
    {
        public int KPickliste { get; init; }

        public int AnzahlAuftraege { get; init; }

        public int KAuftrag { get; init; }

        public string PicklisteNr { get; init; } = string.Empty;
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Contexts
{
    /// <summary>The warehouse the current request works in.</summary>
    public interface IWarehouseContext
    {
        int WarehouseId { get; }

        bool IsStandardWarehouse { get; }

        bool IsWmsWarehouse { get; }

        /// <summary>
        /// The options are reached through the warehouse context, not held by the request on their
        /// own.
        /// </summary>
        IWarehouseOptions Options { get; }
    }

    /// <summary>Goods-receipt settings of a warehouse.</summary>
    public interface IWarehouseOptions
    {
        bool IsMhdActive { get; }

        bool IsChargeActive { get; }

        bool IsTeilmengenActive { get; }

        bool UseScannerInGoodsReceipt { get; }

        bool BookToDefaultReceivingBin { get; }

        bool ShowOpenOrderQuantities { get; }

        bool SortArticlesByBookingDate { get; }
    }

    public interface IUserContext
    {
        int UserId { get; }

        string UserName { get; }
    }

    /// <summary>Receiving bins and autostore port of the workstation making the request.</summary>
    public interface IWorkstationContext
    {
        /// <summary>
        /// The bin and port ids are nullable, while CurrentReceivingBinName is a plain string.
        /// </summary>
        int? CurrentReceivingBinId { get; }

        string CurrentReceivingBinName { get; }

        int? LocalReceivingBinId { get; }

        int? AutostorePortId { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Wareneingang.Models
{
    /// <summary>Everything the goods-receipt screen needs to start.</summary>
    public sealed class GoodsReceiptScreenContextDto
    {
        /// <summary>
        /// Flat and init-only: it copies the names of IWarehouseContext, IWarehouseOptions,
        /// IWorkstationContext and IUserContext so the screen needs one object.
        /// </summary>
        public int WarehouseId { get; init; }

        public bool IsStandardWarehouse { get; init; }

        public bool IsWmsWarehouse { get; init; }

        public bool IsMhdActive { get; init; }

        public bool IsChargeActive { get; init; }

        public bool IsTeilmengenActive { get; init; }

        public bool UseScannerInGoodsReceipt { get; init; }

        public bool BookToDefaultReceivingBin { get; init; }

        public bool ShowOpenOrderQuantities { get; init; }

        public bool SortArticlesByBookingDate { get; init; }

        public int? CurrentReceivingBinId { get; init; }

        /// <summary>
        /// Text fields default to empty, matching the non-nullable strings of the contexts.
        /// </summary>
        public string CurrentReceivingBinName { get; init; } = string.Empty;

        public int? LocalReceivingBinId { get; init; }

        public int? AutostorePortId { get; init; }

        public int UserId { get; init; }

        public string UserName { get; init; } = string.Empty;
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Wareneingang.Queries
{
    using CYLATRO.WMS.Domain.Contracts.Wareneingang.Models;

    /// <summary>
    /// Has no properties; the screen context takes no input from the query itself.
    /// </summary>
    public sealed class GetGoodsReceiptScreenContextQuery : IQuery<GoodsReceiptScreenContextDto>
    {
    }
}
