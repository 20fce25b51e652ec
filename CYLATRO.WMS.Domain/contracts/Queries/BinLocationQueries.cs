/*
 * Declares the read contracts for bin locations. Each area pairs a repository interface with a
 * query class that implements IQuery<T>, where T is that repository method's return type, and with
 * the row shapes it returns. Occupancy, pick heatmap, stock movement history and stock return
 * IQueryable, so a caller can add filters, ordering or paging before enumerating. Bin-location
 * selection instead returns finished lists of mutable DTO classes asynchronously. Query properties
 * mostly match the repository parameters, but the heatmap query has nullable dates where the
 * repository needs both bounds, and the stock query uses key types where the repository takes
 * ints.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Queries.Abstractions;

namespace CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy
{
    using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Models;

    public interface IBinLocationOccupancyQueryRepository
    {
        /// <summary>
        /// Filtered only by warehouse key, and the result can still be composed further by the
        /// caller.
        /// </summary>
        IQueryable<IBinLocationOccupancyItem> QueryBinLocationOccupancy(WarenlagerKey warehouseId);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Models
{
    /// <summary>How full one bin location of a warehouse is.</summary>
    public interface IBinLocationOccupancyItem
    {
        WarenLagerPlatzKey BinLocationId { get; }

        string Name { get; }

        int ArticleCount { get; }

        decimal Quantity { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Queries
{
    using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Models;

    /// <summary>
    /// Defaults to a new key, so the property is not null even if the caller never sets it.
    /// </summary>
    public sealed class QueryBinLocationOccupancyQuery : IQuery<IQueryable<IBinLocationOccupancyItem>>
    {
        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();
    }
}

namespace CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap
{
    using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Models;

    public interface IBinLocationPickHeatmapQueryRepository
    {
        /// <summary>Picks from <paramref name="from"/> (inclusive) up to <paramref name="to"/> (exclusive).</summary>
        IQueryable<IBinLocationPickHeatmapItem> Query(DateTimeOffset from, DateTimeOffset to);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Models
{
    /// <summary>How often, and how much, was picked from one bin location.</summary>
    public interface IBinLocationPickHeatmapItem
    {
        WarenLagerPlatzKey BinLocationId { get; }

        WarenlagerKey WarehouseId { get; }

        int PickCount { get; }

        decimal PickQuantity { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Queries
{
    using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Models;

    /// <summary>Without dates the range is today; without a start date it is the end day.</summary>
    public sealed class QueryBinLocationPickHeatmapQuery : IQuery<IQueryable<IBinLocationPickHeatmapItem>>
    {
        /// <summary>
        /// Both dates are nullable while the repository's Query needs a concrete from and to, so
        /// the defaults in the summary have to become real half-open bounds before that call.
        /// </summary>
        public DateTimeOffset? StartDate { get; init; }

        public DateTimeOffset? EndDate { get; init; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.BinLocationSelection
{
    public interface IBinLocationSelectionRepository
    {
        /// <summary>
        /// The parameters match GetArticleBinLocationsQuery's properties one for one, with kZustand
        /// and isTeilmengenAktiv passed as they stand.
        /// </summary>
        Task<IReadOnlyList<ArticleBinLocationDto>> GetArticleBinLocationsAsync(int articleId, int warehouseId, int kZustand, bool isTeilmengenAktiv, CancellationToken cancellationToken);

        /// <summary>
        /// The parameters match GetBinLocationStockDetailsQuery's properties one for one.
        /// </summary>
        Task<IReadOnlyList<BinLocationStockItemDto>> GetBinLocationStockDetailsAsync(int binLocationId, bool isTeilmengenAktiv, int languageId, CancellationToken cancellationToken);

        /// <summary>
        /// The result is a finished list rather than an IQueryable, so any further narrowing
        /// happens in memory.
        /// </summary>
        Task<IReadOnlyList<BinLocationDto>> GetFilteredBinLocationsAsync(int warehouseId, string searchText, CancellationToken cancellationToken);
    }

    /// <summary>A bin location holding an article, with the quantity stored there.</summary>
    public sealed class ArticleBinLocationDto
    {
        public int BinLocationId { get; set; }

        /// <summary>
        /// Strings default to empty so a DTO that has just been created has no null text.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        public decimal Quantity { get; set; }
    }

    /// <summary>One stock entry on a bin location.</summary>
    public sealed class BinLocationStockItemDto
    {
        public int ArticleId { get; set; }

        public string ArticleNumber { get; set; } = string.Empty;

        public string ArticleName { get; set; } = string.Empty;

        public decimal Quantity { get; set; }
    }

    /// <summary>A bin location found by a search.</summary>
    public sealed class BinLocationDto
    {
        public int BinLocationId { get; set; }

        public string Name { get; set; } = string.Empty;

        public string TypeName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Init-only properties, unlike the settable DTOs, so a query cannot change after it is
    /// created.
    /// </summary>
    public sealed class GetArticleBinLocationsQuery : IQuery<IReadOnlyList<ArticleBinLocationDto>>
    {
        public int ArticleId { get; init; }

        public int WarehouseId { get; init; }

        public int KZustand { get; init; }

        public bool IsTeilmengenAktiv { get; init; }
    }

    public sealed class GetBinLocationStockDetailsQuery : IQuery<IReadOnlyList<BinLocationStockItemDto>>
    {
        public int BinLocationId { get; init; }

        public bool IsTeilmengenAktiv { get; init; }

        public int LanguageId { get; init; }
    }

    /// <summary>Finds bin locations of a warehouse by name prefix or type name.</summary>
    public sealed class GetFilteredBinLocationsQuery : IQuery<IReadOnlyList<BinLocationDto>>
    {
        public int WarehouseId { get; init; }

        /// <summary>
        /// Defaults to empty rather than null when no search text is given.
        /// </summary>
        public string SearchText { get; init; } = string.Empty;
    }
}

namespace CYLATRO.WMS.Domain.Contracts.StockMovementHistory
{
    using CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Models;

    public interface IStockMovementHistoryQueryRepository
    {
        /// <summary>
        /// Each parameter matches a property of QueryStockMovementHistoryQuery by name and type,
        /// from WarehouseId through TargetBinLocation.
        /// </summary>
        IQueryable<IStockMovementHistoryItem> QueryStockMovementHistory(
            WarenlagerKey warehouseId,
            DateTime? startTime,
            DateTime? endTime,
            ArtikelKey? article,
            WarenLagerPlatzKey? sourceBinLocation,
            WarenLagerPlatzKey? targetBinLocation);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Models
{
    /// <summary>One stock movement between two bin locations.</summary>
    public interface IStockMovementHistoryItem
    {
        /// <summary>
        /// Uses DateTime, while the pick heatmap works with DateTimeOffset bounds.
        /// </summary>
        DateTime Time { get; }

        ArtikelKey Article { get; }

        WarenLagerPlatzKey SourceBinLocation { get; }

        WarenLagerPlatzKey TargetBinLocation { get; }

        decimal Quantity { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Queries
{
    using CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Models;

    public sealed class QueryStockMovementHistoryQuery : IQuery<IQueryable<IStockMovementHistoryItem>>
    {
        /// <summary>
        /// Defaults to a new key, so it is not null when left unset.
        /// </summary>
        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();

        public DateTime? StartTime { get; init; }

        public DateTime? EndTime { get; init; }

        public ArtikelKey? Article { get; init; }

        public WarenLagerPlatzKey? SourceBinLocation { get; init; }

        public WarenLagerPlatzKey? TargetBinLocation { get; init; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.StockQuery
{
    using CYLATRO.WMS.Domain.Contracts.StockQuery.Models;

    public interface IStockQueryRepository
    {
        /// <summary>
        /// Takes plain ints where QueryStockQuery holds keys, and takes batch and serial numbers as
        /// non-nullable strings, which that query defaults to empty; the values have to be
        /// converted between the two.
        /// </summary>
        IQueryable<IStockEntryItem> QueryStock(
            int warehouseId,
            int? binLocationId,
            int? articleId,
            string batchNumber,
            string serialNumber,
            DateTime? bestBeforeDateFrom,
            DateTime? bestBeforeDateTo);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.StockQuery.Models
{
    /// <summary>One stock entry: an article on a bin location, with batch, serial and best-before data.</summary>
    public interface IStockEntryItem
    {
        /// <summary>
        /// Ids are plain ints here, unlike the key types used by the other item shapes.
        /// </summary>
        int BinLocationId { get; }

        int ArticleId { get; }

        decimal Quantity { get; }

        string BatchNumber { get; }

        string SerialNumber { get; }

        /// <summary>
        /// Nullable, so an entry may have no best-before date.
        /// </summary>
        DateTime? BestBeforeDate { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.StockQuery.Queries
{
    using CYLATRO.WMS.Domain.Contracts.StockQuery.Models;

    /// <summary>Needs a bin location or an article besides the warehouse.</summary>
    public sealed class QueryStockQuery : IQuery<IQueryable<IStockEntryItem>>
    {
        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();

        /// <summary>
        /// BinLocationId and ArticleId are both nullable, so this class by itself accepts a query
        /// that sets neither.
        /// </summary>
        public WarenLagerPlatzKey? BinLocationId { get; init; }

        public ArtikelKey? ArticleId { get; init; }

        public string BatchNumber { get; init; } = string.Empty;

        public string SerialNumber { get; init; } = string.Empty;

        /// <summary>
        /// Together with BestBeforeDateTo this gives an optional range, and either end may be left
        /// null.
        /// </summary>
        public DateTime? BestBeforeDateFrom { get; init; }

        public DateTime? BestBeforeDateTo { get; init; }
    }
}
