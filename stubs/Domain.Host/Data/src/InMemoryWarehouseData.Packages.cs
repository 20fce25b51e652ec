// Stand-in for the WMS data layer, continued: shipping methods and their settings, shipments (packages) with their items,
// package ids and freight dimensions, delivery notes, countries and registered returns.
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.Verkauf;
using CYLATRO.Database;
using CYLATRO.WMS.Domain.Contracts.Returns;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Repositories;
using CYLATRO.WMS.Domain.Contracts.Shipment.OrderShipmentState;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
using Mapster;

namespace CYLATRO.WMS.Domain.Data.InMemory;

public sealed record ShippingMethodRecord(int kVersandArt, string Name, WeightObligation WeightObligation, byte ExportType = 0, int ShippingServiceProviderId = 0,
    bool IsAmazonPrime = false, byte TrackingIdEingabePflicht = 0, byte TrackingIdVon = 0, byte TrackingIdBis = 0, string TrackingIdRegex = "");

/// <summary>A stored carrier setting of a shipping method.</summary>
public sealed record ShippingConfigRecord(int kVersandArt, string Key, string Value) : ICylatroShippingConfigEntity;

/// <summary>A packaging article a shipping method may use; nStandard above 0 makes it a default.</summary>
public sealed record PackagingRecord(int kVersandArt, int kArtikel, int nStandard);

public sealed record PackagingEntity(int kArtikel, string ArtNr, string Name, decimal VersandGewicht, int nStandard) : IPackagingEntity;

/// <summary>A shipment (a package sent): its order, delivery note, pick list, shipping method, weight and tracking.</summary>
public sealed record ShipmentRecord(int kVersand, int kAuftrag, int kLieferschein, int kPickliste, int kVersandArt, decimal Weight, int UserId, string UserName, DateTime Created,
    string TrackingId = "", DateTime? DeliveryDate = null);

public sealed record ShipmentItemRecord(int kVersand, int kArtikel, decimal Quantity);

public sealed record DeliveryNotePositionRecord(int kLieferschein, int kArtikel, decimal Quantity);

public sealed record CountryRecord(string Iso, string Name) : ICountry;

public sealed record ReturnRecord(int ReturnKey);

public sealed record AdditionalPackageData(bool IsTeillieferung, byte WeightObligation, byte ShippingExportType, LieferscheinKey LieferscheinKey, PicklisteKey PicklisteKey,
    UmlagerungKey UmlagerungKey, ShippingServiceProviderKey ShippingServiceProviderKey, bool IsAmazonPrime, string TrackingId, byte TrackingIdEingabePflicht,
    byte nTrackingIDVon, byte nTrackingIDBis, string cTrackingIDRegex, string OrderComment, string OrderNote) : IAdditionalPackageData
{
    /// <summary>The module works this out from the export type and provider itself.</summary>
    public bool IsCylatroShipping => false;
}

public sealed partial class InMemoryWarehouseData :
    IReadPackageCompletionRepository,
    IWritePackageCompletionRepository,
    IOrderShipmentStateRepository,
    IPackageIdRepository,
    IPackageDimensionRepository,
    IConfigRepository,
    IReturnStatusRepository
{
    private int _lastPackageNumber;

    private ShipmentRecord FindShipment(int id) => Table<ShipmentRecord>().FirstOrDefault(s => s.kVersand == id);

    private ShippingMethodRecord FindShippingMethod(int id) => Table<ShippingMethodRecord>().FirstOrDefault(m => m.kVersandArt == id);

    private void UpdateShipment(int id, Func<ShipmentRecord, ShipmentRecord> change)
    {
        lock (_lock)
        {
            List<ShipmentRecord> shipments = Table<ShipmentRecord>();
            int index = shipments.FindIndex(s => s.kVersand == id);
            if (index >= 0)
            {
                shipments[index] = change(shipments[index]);
            }
        }
    }

    private IReadOnlyCollection<IPackageItemData> Items(int shipmentId, IEnumerable<(int Article, decimal Quantity)> lines) => lines
        .Select(l => (line: l, article: FindArticle(l.Article)))
        .Select(x => (IPackageItemData)new PackageItemDto
        {
            ShipmentKey = new VersandKey(shipmentId),
            ItemKey = new ArtikelKey(x.line.Article),
            ItemNumber = x.article?.ArtNr ?? string.Empty,
            ItemName = x.article?.Name ?? string.Empty,
            Quantity = x.line.Quantity,
            Weight = x.article?.ShippingWeight ?? 0,
            FallbackWeight = x.article?.Weight ?? 0
        })
        .ToList();

    // Reading for package completion.

    public Task<IReadOnlyCollection<IShippingMethod>> GetShippingMethodsAsync(ShippingMethodQuery query, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyCollection<IShippingMethod>>(Locked(() => Table<ShippingMethodRecord>()
            .Select(m => (IShippingMethod)new PackageCompletionShippingMethodDto { Name = m.Name, WeightObligation = m.WeightObligation, ShippingMethodKey = new VersandartKey(m.kVersandArt) })
            .ToList()));

    public Task<IReadOnlyCollection<IPackageItemData>> GetItemsForPackageAsync(PackageItemsQuery query, CancellationToken cancellationToken) =>
        Task.FromResult(Locked(() => Items(query.ShipmentKey.kVersand,
            Table<ShipmentItemRecord>().Where(i => i.kVersand == query.ShipmentKey.kVersand).Select(i => (i.kArtikel, i.Quantity)))));

    public Task<IReadOnlyCollection<IPackageItemData>> GetItemsFromDeliveryNoteAsync(PackageItemsQuery query, CancellationToken cancellationToken) =>
        Task.FromResult(Locked(() => Items(query.ShipmentKey.kVersand, Table<DeliveryNotePositionRecord>()
            .Where(p => p.kLieferschein == FindShipment(query.ShipmentKey.kVersand)?.kLieferschein)
            .Select(p => (p.kArtikel, p.Quantity)))));

    /// <summary>Null for an unknown shipment; a shipment of an order that is not yet shipped completely is a partial delivery.</summary>
    public Task<IAdditionalPackageData> GetAdditionalPackageDataAsync(AdditionalPackageDataQuery query, CancellationToken cancellationToken) =>
        Task.FromResult<IAdditionalPackageData>(Locked(() =>
        {
            ShipmentRecord shipment = FindShipment(query.ShipmentKey.kVersand);
            if (shipment == null)
            {
                return null;
            }

            ShippingMethodRecord method = FindShippingMethod(shipment.kVersandArt) ?? new ShippingMethodRecord(shipment.kVersandArt, string.Empty, WeightObligation.None);
            OrderRecord order = Table<OrderRecord>().FirstOrDefault(o => o.kAuftrag == shipment.kAuftrag);
            return new AdditionalPackageData(ShipmentState(shipment.kAuftrag) != KomplettAusgeliefertStatus.KomplettAusgeliefert, (byte)method.WeightObligation, method.ExportType,
                new LieferscheinKey(shipment.kLieferschein), new PicklisteKey(shipment.kPickliste), new UmlagerungKey(), new ShippingServiceProviderKey(method.ShippingServiceProviderId),
                method.IsAmazonPrime, shipment.TrackingId, method.TrackingIdEingabePflicht, method.TrackingIdVon, method.TrackingIdBis, method.TrackingIdRegex,
                order?.Comment ?? string.Empty, order?.Note ?? string.Empty);
        }));

    /// <summary>The packages whose package id or custom id is the one asked for.</summary>
    public Task<IReadOnlyCollection<IPackageCompletionData>> GetPackageIdsFromQueryAsync(PackageIdQuery query, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyCollection<IPackageCompletionData>>(Locked(() => Table<PackageIdentDto>()
            .Where(p => p.PackageId == query.PackageId || (!string.IsNullOrEmpty(p.CustomPackageId) && p.CustomPackageId == query.PackageId))
            .Select(p => (ident: p, shipment: FindShipment(p.VersandKey ?? 0)))
            .Select(x => (IPackageCompletionData)new PackageCompletionDto
            {
                PackageIdData = x.ident.PackageIdDataKey,
                PackageState = x.ident.PackageState,
                AuftragKey = x.ident.AuftragKey.kAuftrag,
                Benutzer = x.shipment?.UserId ?? 0,
                Erstellt = x.shipment?.Created ?? default,
                VersandArt = x.shipment?.kVersandArt ?? 0,
                Weight = x.shipment?.Weight ?? 0,
                PackageId = x.ident.PackageId,
                PackageCustomId = x.ident.CustomPackageId,
                AuftragsNr = Table<OrderRecord>().FirstOrDefault(o => o.kAuftrag == x.ident.AuftragKey.kAuftrag)?.AuftragsNr ?? string.Empty,
                VersandartName = FindShippingMethod(x.shipment?.kVersandArt ?? 0)?.Name ?? string.Empty,
                UserName = x.shipment?.UserName ?? string.Empty,
                ShipmentKey = new VersandKey(x.ident.VersandKey ?? 0)
            })
            .ToList()));

    public Task<IReadOnlyCollection<ICountry>> GetCountriesAsync(CountryQuery query, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyCollection<ICountry>>(Locked(() => Table<CountryRecord>().ToList<ICountry>()));

    // Writing for package completion.

    public Task UpdateShippingMethodAndWeightAsync(UpdatePackageCompletionDataCommand command, CancellationToken cancellationToken)
    {
        UpdateShipment(command.PackageKey.kVersand, s => s with { kVersandArt = command.ShippingMethodKey.kVersandart, Weight = command.Weight });
        return Task.CompletedTask;
    }

    public Task UpdatePackageAsync(UpdatePackageCommand command, CancellationToken cancellationToken)
    {
        UpdateShipment(command.PackageKey.kVersand, s => s with { TrackingId = command.TrackingId, DeliveryDate = command.DeliveryDate });
        return Task.CompletedTask;
    }

    public Task UpdatePackageStateAsync(VersandKey versandKey, int state, CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            foreach (PackageIdentDto ident in Table<PackageIdentDto>().Where(p => p.VersandKey == versandKey.kVersand))
            {
                ident.PackageState = state;
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>Compares what the order's shipments hold with the order's positions, article by article.</summary>
    public Task<KomplettAusgeliefertStatus> GetOrderShipmentStateAsync(VerkaufAuftragKey auftragKey, CancellationToken cancellationToken) =>
        Task.FromResult(Locked(() => ShipmentState(auftragKey.kAuftrag)));

    private KomplettAusgeliefertStatus ShipmentState(int orderId)
    {
        List<int> shipments = Table<ShipmentRecord>().Where(s => s.kAuftrag == orderId).Select(s => s.kVersand).ToList();
        Dictionary<int, decimal> shipped = Table<ShipmentItemRecord>().Where(i => shipments.Contains(i.kVersand))
            .GroupBy(i => i.kArtikel).ToDictionary(g => g.Key, g => g.Sum(i => i.Quantity));
        if (shipped.Count == 0)
        {
            return KomplettAusgeliefertStatus.NichtAusgeliefert;
        }

        return Table<OrderPositionRecord>().Where(p => p.kAuftrag == orderId).All(p => shipped.GetValueOrDefault(p.kArtikel) >= p.Quantity)
            ? KomplettAusgeliefertStatus.KomplettAusgeliefert
            : KomplettAusgeliefertStatus.TeilweiseAusgeliefert;
    }

    // Package ids.

    public IReadOnlyCollection<IPackageIdent> SavedPackageIdentWithId { get; private set; } = [];

    /// <summary>The number after the highest package id given out or stored.</summary>
    public Task<string> GetPackageIdAsync(IDatabaseConnection databaseConnection, CancellationToken cancellationToken) => Task.FromResult(Locked(() =>
    {
        int stored = Table<PackageIdentDto>().Select(p => int.TryParse(p.PackageId, out int number) ? number : 0).DefaultIfEmpty().Max();
        _lastPackageNumber = Math.Max(_lastPackageNumber, stored) + 1;
        return _lastPackageNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }));

    public IReadOnlyCollection<IPackageIdent> LoadPackageId(string packageId, IDatabaseConnection databaseConnection) => Locked(() => Table<PackageIdentDto>()
        .Where(p => p.PackageId == packageId || (!string.IsNullOrEmpty(p.CustomPackageId) && p.CustomPackageId == packageId))
        .Select(p => p.Adapt<PackageIdentDto>())
        .ToList<IPackageIdent>());

    public IReadOnlyCollection<IPackageIdent> LoadPackageId(VersandKey versandKey, IDatabaseConnection databaseConnection) => Locked(() => Table<PackageIdentDto>()
        .Where(p => p.VersandKey == versandKey.kVersand)
        .Select(p => p.Adapt<PackageIdentDto>())
        .ToList<IPackageIdent>());

    /// <summary>A new ident (key 0) gets the next key, which is set on the given ident too; a known one is replaced.</summary>
    public Task SavePackageIdAsync(IPackageIdent packageIdent, IDatabaseConnection databaseConnection)
    {
        lock (_lock)
        {
            List<PackageIdentDto> idents = Table<PackageIdentDto>();
            if (packageIdent.PackageIdDataKey <= 0)
            {
                packageIdent.PackageIdDataKey = idents.Select(p => p.PackageIdDataKey).DefaultIfEmpty().Max() + 1;
            }

            idents.RemoveAll(p => p.PackageIdDataKey == packageIdent.PackageIdDataKey);
            idents.Add(packageIdent.Adapt<PackageIdentDto>());
        }

        return Task.CompletedTask;
    }

    public async Task<int> SavePackageIdsAsync(List<PackageIdentDto> packageIdents, IDatabaseConnection databaseConnection)
    {
        foreach (PackageIdentDto ident in packageIdents)
        {
            await SavePackageIdAsync(ident, databaseConnection);
        }

        SavedPackageIdentWithId = packageIdents.ToList<IPackageIdent>();
        return packageIdents.Count;
    }

    // Freight dimensions of packages and articles.

    public Task<IReadOnlyCollection<IPackageSscc>> SavePackageDimensionAsync(IReadOnlyCollection<IPackageSscc> packages, CancellationToken cancellationToken) =>
        Task.FromResult<IReadOnlyCollection<IPackageSscc>>(Locked(() => packages.Select(package =>
        {
            List<PackageSsccModel> stored = Table<PackageSsccModel>();
            PackageSsccModel row = package.Adapt<PackageSsccModel>();
            if (row.PackageFreightShipmentDataId <= 0)
            {
                row.PackageFreightShipmentDataId = stored.Select(p => p.PackageFreightShipmentDataId).DefaultIfEmpty().Max() + 1;
            }

            stored.RemoveAll(p => p.PackageFreightShipmentDataId == row.PackageFreightShipmentDataId);
            stored.Add(row);
            return (IPackageSscc)row.Adapt<PackageSsccModel>();
        }).ToList()));

    public Task DeletePackageDimensionAsync(IPackageSscc package)
    {
        lock (_lock)
        {
            Table<PackageSsccModel>().RemoveAll(p => p.PackageFreightShipmentDataId == package.PackageFreightShipmentDataId);
        }

        return Task.CompletedTask;
    }

    // Shipping method settings.

    public Task<IList<ICylatroShippingConfigEntity>> LoadCylatroShippingConfigAsync(int kVersandArt, IDatabaseConnection databaseConnection) =>
        Task.FromResult<IList<ICylatroShippingConfigEntity>>(Locked(() => Table<ShippingConfigRecord>().Where(c => c.kVersandArt == kVersandArt).ToList<ICylatroShippingConfigEntity>()));

    /// <summary>
    /// The shipping method's packaging; with a carton place (kKartonPlatz) only what is in stock there. Packaging is set per
    /// shipping method, so the order narrows nothing.
    /// </summary>
    public Task<IList<IPackagingEntity>> LoadDefaultPackagingAsync(int kVersandArt, int kAuftrag, int kKartonPlatz) =>
        Task.FromResult<IList<IPackagingEntity>>(Locked(() => Table<PackagingRecord>()
            .Where(p => p.kVersandArt == kVersandArt && (kKartonPlatz <= 0 || StockOf(kKartonPlatz, p.kArtikel) > 0))
            .Select(p => (packaging: p, article: FindArticle(p.kArtikel)))
            .Select(x => new PackagingEntity(x.packaging.kArtikel, x.article?.ArtNr ?? string.Empty, x.article?.Name ?? string.Empty, x.article?.ShippingWeight ?? 0, x.packaging.nStandard))
            .ToList<IPackagingEntity>()));

    public Task<bool> IsReturnRegisteredAsync(int returnKey, CancellationToken cancellationToken) =>
        Task.FromResult(Locked(() => Table<ReturnRecord>().Any(r => r.ReturnKey == returnKey)));
}
