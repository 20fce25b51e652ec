// Stand-in for the WMS data layer, continued: articles, the stock on bin locations and the stock movements, with what is read
// from them (occupancy, bin selection, stock, movement history, weights and dimensions); a booked null inventory empties bins.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Wawi.Warenlagerverwaltung.Core.Contracts.ApplicationServices;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Models;
using CYLATRO.WMS.Domain.Contracts.BinLocationSelection;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Models;
using CYLATRO.WMS.Domain.Contracts.StockQuery;
using CYLATRO.WMS.Domain.Contracts.StockQuery.Models;
using CYLATRO.WMS.Domain.Contracts.WMS;
using CYLATRO.WMS.Domain.Shipment.Freight;

namespace CYLATRO.WMS.Domain.Data.InMemory;

/// <summary>An article with its shipping weight, its own weight (the fallback) and its dimensions.</summary>
public sealed record ArticleRecord(int kArtikel, string ArtNr, string Name, decimal ShippingWeight, decimal Weight, decimal Length = 0, decimal Width = 0, decimal Height = 0);

/// <summary>Stock of an article on a bin location, in a condition (Zustand), with batch, serial and best-before data.</summary>
public sealed record StockRecord(int BinLocationId, int ArticleId, decimal Quantity, string BatchNumber = "", string SerialNumber = "", DateTime? BestBeforeDate = null, int Zustand = 0)
    : IStockEntryItem;

public sealed record StockMovementRecord(DateTime Time, ArtikelKey Article, WarenLagerPlatzKey SourceBinLocation, WarenLagerPlatzKey TargetBinLocation, decimal Quantity)
    : IStockMovementHistoryItem;

public sealed record BinLocationOccupancyItem(WarenLagerPlatzKey BinLocationId, string Name, int ArticleCount, decimal Quantity) : IBinLocationOccupancyItem;

public sealed partial class InMemoryWarehouseData :
    IBinLocationOccupancyQueryRepository,
    IBinLocationSelectionRepository,
    IStockQueryRepository,
    IStockMovementHistoryQueryRepository,
    IArtikelRepository
{
    private ArticleRecord? FindArticle(int id) => Table<ArticleRecord>().FirstOrDefault(a => a.kArtikel == id);

    private IEnumerable<StockRecord> StockIn(int warehouseId) =>
        Table<StockRecord>().Where(s => FindBinLocation(s.BinLocationId)?.WarehouseId.kWarenlager == warehouseId);

    private decimal StockOf(int binLocationId, int? articleId = null) =>
        Table<StockRecord>().Where(s => s.BinLocationId == binLocationId && (articleId == null || s.ArticleId == articleId)).Sum(s => s.Quantity);

    /// <summary>Without partial quantities (Teilmengen) only whole units count.</summary>
    private static decimal Units(decimal quantity, bool isTeilmengenAktiv) => isTeilmengenAktiv ? quantity : Math.Floor(quantity);

    public IQueryable<IBinLocationOccupancyItem> QueryBinLocationOccupancy(WarenlagerKey warehouseId) => Locked(() =>
        _binLocations.Where(b => b.WarehouseId.kWarenlager == warehouseId.kWarenlager)
            .Select(b => (b, stock: Table<StockRecord>().Where(s => s.BinLocationId == b.BinLocationId.kWarenLagerPlatz).ToList()))
            .Select(x => (IBinLocationOccupancyItem)new BinLocationOccupancyItem(new WarenLagerPlatzKey(x.b.BinLocationId.kWarenLagerPlatz), x.b.Name,
                x.stock.Select(s => s.ArticleId).Distinct().Count(), x.stock.Sum(s => s.Quantity)))
            .ToList()
            .AsQueryable());

    // Bin selection.

    public Task<IReadOnlyList<ArticleBinLocationDto>> GetArticleBinLocationsAsync(int articleId, int warehouseId, int kZustand, bool isTeilmengenAktiv, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyList<ArticleBinLocationDto>>(Locked(() => StockIn(warehouseId)
            .Where(s => s.ArticleId == articleId && s.Zustand == kZustand)
            .GroupBy(s => s.BinLocationId)
            .Select(g => new ArticleBinLocationDto { BinLocationId = g.Key, Name = FindBinLocation(g.Key).Name, Quantity = Units(g.Sum(s => s.Quantity), isTeilmengenAktiv) })
            .OrderBy(b => b.Name)
            .ToList()));

    /// <summary>The data set keeps article names in one language, so <paramref name="languageId"/> chooses nothing.</summary>
    public Task<IReadOnlyList<BinLocationStockItemDto>> GetBinLocationStockDetailsAsync(int binLocationId, bool isTeilmengenAktiv, int languageId, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyList<BinLocationStockItemDto>>(Locked(() => Table<StockRecord>()
            .Where(s => s.BinLocationId == binLocationId)
            .GroupBy(s => s.ArticleId)
            .Select(g => new BinLocationStockItemDto
            {
                ArticleId = g.Key,
                ArticleNumber = FindArticle(g.Key)?.ArtNr ?? string.Empty,
                ArticleName = FindArticle(g.Key)?.Name ?? string.Empty,
                Quantity = Units(g.Sum(s => s.Quantity), isTeilmengenAktiv)
            })
            .ToList()));

    public Task<IReadOnlyList<BinLocationDto>> GetFilteredBinLocationsAsync(int warehouseId, string searchText, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyList<BinLocationDto>>(Locked(() => _binLocations
            .Where(b => b.WarehouseId.kWarenlager == warehouseId)
            .Select(b => new BinLocationDto { BinLocationId = b.BinLocationId.kWarenLagerPlatz, Name = b.Name, TypeName = _binLocationTypes.GetValueOrDefault(b.Type, string.Empty) })
            .Where(b => b.Name.StartsWith(searchText ?? string.Empty, StringComparison.OrdinalIgnoreCase) || SameText(b.TypeName, searchText ?? string.Empty))
            .ToList()));

    public IQueryable<IStockEntryItem> QueryStock(int warehouseId, int? binLocationId, int? articleId, string batchNumber, string serialNumber, DateTime? bestBeforeDateFrom, DateTime? bestBeforeDateTo) =>
        Locked(() => StockIn(warehouseId)
            .Where(s => (binLocationId == null || s.BinLocationId == binLocationId)
                        && (articleId == null || s.ArticleId == articleId)
                        && (string.IsNullOrEmpty(batchNumber) || SameText(s.BatchNumber, batchNumber))
                        && (string.IsNullOrEmpty(serialNumber) || SameText(s.SerialNumber, serialNumber))
                        && (bestBeforeDateFrom == null || s.BestBeforeDate >= bestBeforeDateFrom)
                        && (bestBeforeDateTo == null || s.BestBeforeDate <= bestBeforeDateTo))
            .Cast<IStockEntryItem>()
            .ToList()
            .AsQueryable());

    /// <summary>Movements from or to a bin location of the warehouse, oldest first; the times are inclusive.</summary>
    public IQueryable<IStockMovementHistoryItem> QueryStockMovementHistory(WarenlagerKey warehouseId, DateTime? startTime, DateTime? endTime, ArtikelKey? article,
        WarenLagerPlatzKey? sourceBinLocation, WarenLagerPlatzKey? targetBinLocation) =>
        Locked(() => Table<StockMovementRecord>()
            .Where(m => (FindBinLocation(m.SourceBinLocation.kWarenLagerPlatz) ?? FindBinLocation(m.TargetBinLocation.kWarenLagerPlatz))?.WarehouseId.kWarenlager == warehouseId.kWarenlager
                        && (startTime == null || m.Time >= startTime)
                        && (endTime == null || m.Time <= endTime)
                        && (article == null || m.Article.kArtikel == article.kArtikel)
                        && (sourceBinLocation == null || m.SourceBinLocation.kWarenLagerPlatz == sourceBinLocation.kWarenLagerPlatz)
                        && (targetBinLocation == null || m.TargetBinLocation.kWarenLagerPlatz == targetBinLocation.kWarenLagerPlatz))
            .OrderBy(m => m.Time)
            .Cast<IStockMovementHistoryItem>()
            .ToList()
            .AsQueryable());

    // Weights and dimensions of articles.

    public Task FillArtikelWithWeightAndDimensionsAsync(IList<IWmsArtikelWeightAndDimensions> artikelList)
    {
        lock (_lock)
        {
            foreach (IWmsArtikelWeightAndDimensions artikel in artikelList)
            {
                if (FindArticle(artikel.kArtikel) is ArticleRecord article)
                {
                    (artikel.Weight, artikel.Length, artikel.Width, artikel.Height) = (article.Weight, article.Length, article.Width, article.Height);
                }
            }
        }

        return Task.CompletedTask;
    }

    public IItemDimension GetItemDimension(ArtikelKey artikelKey) => Locked(() => FindArticle(artikelKey.kArtikel) is ArticleRecord article
        ? new ItemDimensionModel { Length = article.Length, Width = article.Width, Height = article.Height }
        : new ItemDimensionModel());

    /// <summary>A booked null inventory takes all stock off its bins in its warehouse.</summary>
    public void Book(InventoryVoucher voucher)
    {
        lock (_lock)
        {
            if (!voucher.NullInventory)
            {
                return;
            }

            foreach (BinLocationRecord bin in voucher.BinKeys.Select(k => FindBinLocation(k.kWarenLagerPlatz)).Where(b => b?.WarehouseId.kWarenlager == voucher.WarehouseKey.kWarenlager))
            {
                Table<StockRecord>().RemoveAll(s => s.BinLocationId == bin.BinLocationId.kWarenLagerPlatz);
                bin.HasAvailableStock = false;
            }
        }
    }
}
