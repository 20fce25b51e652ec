// Stand-in for the WMS data layer, continued: orders, pick list templates and pick positions; pick lists are created for open
// orders, positions re-reserved to other places, and what was picked from a place makes the pick heatmap.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.WMS.Domain.BinLocationPickHeatmap.Results;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Models;
using CYLATRO.WMS.Domain.Contracts.Pickliste;
using CYLATRO.WMS.Domain.Contracts.Picklists;
using CYLATRO.WMS.Domain.Contracts.Picklists.Queries;

namespace CYLATRO.WMS.Domain.Data.InMemory;

public sealed record OrderRecord(int kAuftrag, string AuftragsNr, int WarehouseId, string Comment = "", string Note = "");

public sealed record OrderPositionRecord(int kAuftrag, int kArtikel, decimal Quantity);

public sealed record PicklistTemplateRecord(int kPicklisteVorlage, string cName, int WarehouseId) : IPicklisteVorlageExtendedEntity;

/// <summary>A pick position: what of an order is picked from which place, and how much of it was picked when.</summary>
public sealed record PickPositionRecord(int kPicklistePos, int kPickliste, int kAuftrag, int kArtikel, int kWarenLagerPlatz, decimal fAnzahl, decimal Picked = 0, DateTimeOffset? PickedAt = null)
    : IPicklistePosExtendetEntity, IAutostoreTaskEntity;

/// <summary>A pick list with the totals of its positions, in every shape the module reads pick lists in.</summary>
public sealed record PicklistSummary(PicklisteKey PicklistId, WarenlagerKey WarehouseId, string Number, int Status, int PositionCount, int OpenPositionCount)
    : IPickListWithGeneralPositionInfoItem, IPicklisteExtendedEntity, IPicklistenCreationResult
{
    public int kPickliste => PicklistId.kPickliste;

    public string cPicklisteNr => Number;

    public int kWarenLager => WarehouseId.kWarenlager;

    public int AnzahlPositionen => PositionCount;
}

public sealed record PicklistChangeResult(bool IsSuccess, string Message) : IChangePicklisteResult;

public sealed record PicklistCreationProgress(int Created, int Total) : IPicklisteCreationProgress;

public sealed partial class InMemoryWarehouseData : IPicklistQueryRepository, IPicklisteRepository, IBinLocationPickHeatmapQueryRepository
{
    /// <summary>Positions served by the automatic storage are handed out at most this many at a time.</summary>
    public int BinPreperationLimit { private get; set; } = int.MaxValue;

    private PicklistSummary Summary(PicklistRecord picklist)
    {
        List<PickPositionRecord> positions = Table<PickPositionRecord>().Where(p => p.kPickliste == picklist.kPickliste).ToList();
        return new PicklistSummary(new PicklisteKey(picklist.kPickliste), new WarenlagerKey(picklist.WarehouseId), picklist.cPicklisteNr, picklist.Status,
            positions.Count, positions.Count(p => p.Picked < p.fAnzahl));
    }

    public Task<IReadOnlyList<IPickListWithGeneralPositionInfoItem>> QueryOpenPicklistsAsync(QueryOpenPicklistsQuery query, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyList<IPickListWithGeneralPositionInfoItem>>(Locked(() => _picklists
            .Where(p => p.WarehouseId == query.WarehouseId.kWarenlager)
            .Select(Summary)
            .Where(p => p.OpenPositionCount > 0)
            .ToList<IPickListWithGeneralPositionInfoItem>()));

    public IQueryable<IPickListListItem> QueryPicklists() => Locked(() => _picklists.Select(Summary).ToList<IPickListListItem>().AsQueryable());

    /// <summary>Picked positions with their pick time in the range, counted per place.</summary>
    public IQueryable<IBinLocationPickHeatmapItem> Query(DateTimeOffset from, DateTimeOffset to) => Locked(() => Table<PickPositionRecord>()
        .Where(p => p.Picked > 0 && p.PickedAt >= from && p.PickedAt < to)
        .GroupBy(p => p.kWarenLagerPlatz)
        .Select(g => (IBinLocationPickHeatmapItem)new BinLocationPickHeatmapItemQueryResult
        {
            BinLocationId = new WarenLagerPlatzKey(g.Key),
            WarehouseId = new WarenlagerKey(FindBinLocation(g.Key)?.WarehouseId.kWarenlager ?? 0),
            PickCount = g.Count(),
            PickQuantity = g.Sum(p => p.Picked)
        })
        .ToList()
        .AsQueryable());

    // Creating pick lists.

    /// <summary>
    /// One pick list for the orders (by default every order of the warehouse not on a pick list yet); each order position is
    /// picked from the warehouse's place with the most stock of its article.
    /// </summary>
    public Task<IPicklistenCreationResult> CreatePicklisteAsync(int kPicklisteVorlage, int kWarenLager, int[] auftragKeys = null, int kPickwagenLagerPlatz = 0, CancellationToken cancellationToken = default) =>
        Task.FromResult<IPicklistenCreationResult>(Locked(() =>
            Summary(CreatePicklist(kPicklisteVorlage, kWarenLager, auftragKeys ?? OpenOrders(kWarenLager).ToArray(), kPickwagenLagerPlatz))));

    public async Task<IList<IPicklistenCreationResult>> CreateAllAutoPicklistenAsync(int kWarenLager, Func<IPicklisteCreationProgress, Task<int>> callbackFunc, CancellationToken cancellationToken)
    {
        int[] orders = Locked(() => OpenOrders(kWarenLager).ToArray());
        var created = new List<IPicklistenCreationResult>();
        foreach (int order in orders)
        {
            created.Add(await CreatePicklisteAsync(0, kWarenLager, [order], cancellationToken: cancellationToken));
            await callbackFunc(new PicklistCreationProgress(created.Count, orders.Length));
        }

        return created;
    }

    private IEnumerable<int> OpenOrders(int warehouseId) => Table<OrderRecord>()
        .Where(o => o.WarehouseId == warehouseId && Table<PickPositionRecord>().All(p => p.kAuftrag != o.kAuftrag))
        .Select(o => o.kAuftrag);

    private PicklistRecord CreatePicklist(int templateId, int warehouseId, int[] orders, int trolleyId)
    {
        int id = _picklists.Select(p => p.kPickliste).DefaultIfEmpty().Max() + 1;
        var picklist = new PicklistRecord
        {
            kPickliste = id,
            cPicklisteNr = "PL-" + (1000 + id),
            kAuftrag = orders.FirstOrDefault(),
            AnzahlAuftraege = orders.Length,
            WarehouseId = warehouseId,
            PickingTrolley = FindBinLocation(trolleyId)?.Name ?? string.Empty,
            TemplateId = templateId
        };
        _picklists.Add(picklist);
        foreach (OrderPositionRecord position in Table<OrderPositionRecord>().Where(p => orders.Contains(p.kAuftrag)).ToList())
        {
            int place = StockIn(warehouseId).Where(s => s.ArticleId == position.kArtikel).GroupBy(s => s.BinLocationId)
                .OrderByDescending(g => g.Sum(s => s.Quantity)).Select(g => g.Key).FirstOrDefault();
            Table<PickPositionRecord>().Add(new PickPositionRecord(Table<PickPositionRecord>().Select(p => p.kPicklistePos).DefaultIfEmpty().Max() + 1,
                id, position.kAuftrag, position.kArtikel, place, position.Quantity));
        }

        return picklist;
    }

    /// <summary>The open positions of the pick lists that are picked from places of the automatic storage.</summary>
    public Task<IList<IAutostoreTaskEntity>> GetAutomatiklagerPickposAsync(IList<int> picklistenKeys, int kWarenLager, CancellationToken cancellationToken) =>
        Task.FromResult<IList<IAutostoreTaskEntity>>(Locked(() => Table<PickPositionRecord>()
            .Where(p => picklistenKeys.Contains(p.kPickliste) && p.Picked < p.fAnzahl
                        && FindBinLocation(p.kWarenLagerPlatz) is BinLocationRecord bin && bin.WarehouseId.kWarenlager == kWarenLager && bin.PlatzTyp == WarenlagerPlatzTyp.Auto)
            .Take(BinPreperationLimit)
            .ToList<IAutostoreTaskEntity>()));

    /// <summary>
    /// Moves the open position of the order and article on the place to the first of the named places of the pick list's
    /// warehouse that holds enough stock of the article.
    /// </summary>
    public Task<IChangePicklisteResult> NeuReservierenAsync(PicklisteKey picklisteKey, WarenLagerPlatzKey warenLagerPlatzKey, ArtikelKey artikelKey, BenutzerKey benutzerKey,
        VerkaufAuftragKey auftragKey, string[] warenLagerPlatzCsv) => Task.FromResult<IChangePicklisteResult>(Locked(() =>
    {
        List<PickPositionRecord> positions = Table<PickPositionRecord>();
        int index = positions.FindIndex(p => p.kPickliste == picklisteKey.kPickliste && p.kWarenLagerPlatz == warenLagerPlatzKey.kWarenLagerPlatz
                                             && p.kArtikel == artikelKey.kArtikel && p.kAuftrag == auftragKey.kAuftrag && p.Picked < p.fAnzahl);
        if (index < 0)
        {
            return new PicklistChangeResult(false, "No open position of the order and article on that place.");
        }

        PickPositionRecord position = positions[index];
        int warehouseId = _picklists.First(p => p.kPickliste == position.kPickliste).WarehouseId;
        BinLocationRecord target = (warenLagerPlatzCsv ?? [])
            .Select(name => _binLocations.FirstOrDefault(b => b.WarehouseId.kWarenlager == warehouseId && SameText(b.Name, name.Trim())))
            .FirstOrDefault(b => b != null && b.BinLocationId.kWarenLagerPlatz != position.kWarenLagerPlatz
                                 && StockOf(b.BinLocationId.kWarenLagerPlatz, position.kArtikel) >= position.fAnzahl - position.Picked);
        if (target == null)
        {
            return new PicklistChangeResult(false, "None of the places holds enough of the article.");
        }

        positions[index] = position with { kWarenLagerPlatz = target.BinLocationId.kWarenLagerPlatz };
        return new PicklistChangeResult(true, $"Reserved on {target.Name}.");
    }));

    // Reading pick lists.

    public Task<IPicklisteEntity> GetPicklisteAsync(int kPickliste, CancellationToken cancellationToken) =>
        Task.FromResult<IPicklisteEntity>(Locked(() => _picklists.Where(p => p.kPickliste == kPickliste).Select(Summary).FirstOrDefault()));

    public Task<IList<IPicklisteExtendedEntity>> GetPicklistenAsync(int kWarenLager, CancellationToken cancellationToken) =>
        Task.FromResult<IList<IPicklisteExtendedEntity>>(Locked(() => _picklists.Where(p => p.WarehouseId == kWarenLager).Select(Summary).ToList<IPicklisteExtendedEntity>()));

    public Task<IList<IPicklisteVorlageExtendedEntity>> GetPicklistenVorlagenAsync(int kWarenLager, CancellationToken cancellationToken) =>
        Task.FromResult<IList<IPicklisteVorlageExtendedEntity>>(Locked(() => Table<PicklistTemplateRecord>().Where(t => t.WarehouseId == kWarenLager).ToList<IPicklisteVorlageExtendedEntity>()));

    public Task<IList<IPicklistePosExtendetEntity>> GetAllPickposAsync(int kPickliste, CancellationToken cancellationToken) =>
        Task.FromResult<IList<IPicklistePosExtendetEntity>>(Locked(() => Table<PickPositionRecord>().Where(p => p.kPickliste == kPickliste).ToList<IPicklistePosExtendetEntity>()));

    public Task<IPicklistePosExtendetEntity> GetPickposAsync(PicklistePosKey picklistePosKey, CancellationToken cancellationToken) =>
        Task.FromResult<IPicklistePosExtendetEntity>(Locked(() => Table<PickPositionRecord>().FirstOrDefault(p => p.kPicklistePos == picklistePosKey.kPicklistePos)));
}
