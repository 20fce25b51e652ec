/*
 * Runs one request of each family through the example host on the data it seeds, reading each
 * answer as text. Queries are named by type, while service calls are named "Interface.Method".
 * Calls within one test share the service's state, so a setter such as SetConfig or SetWarenlager
 * is followed by the call that relies on it. The last test lists every registration the module's
 * Configure makes into a separate TypeRegistrar and resolves each one from a scope of the host's
 * container.
 */
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.WMS.Events.Contracts.Packing;
using Microsoft.Extensions.DependencyInjection;
using WmsDomainHost;

namespace CYLATRO.WMS.Domain.Tests;

/// <summary>One request family each through the example host, on the data it seeds; then every registration of the module resolves.</summary>
public class HostFamilyTests
{
    private readonly DomainHost _host = new DomainHost();

    private Task<string> Run(string name, string json) => _host.RunAsync(DomainHost.ReadRequest(name, json));

    [Fact]
    public async Task OccupancyCountsArticlesAndQuantityPerBinLocation()
    {
        // Place 101 holds two articles totalling 47.5, while the receiving place WE-01 is listed
        // with zeros rather than left out.
        string occupancy = await Run("QueryBinLocationOccupancyQuery", "{\"WarehouseId\":1}");

        Assert.Contains("{\"BinLocationId\":101,\"Name\":\"L-01-01\",\"ArticleCount\":2,\"Quantity\":47.5}", occupancy);
        Assert.Contains("{\"BinLocationId\":104,\"Name\":\"WE-01\",\"ArticleCount\":0,\"Quantity\":0}", occupancy);
    }

    [Fact]
    public async Task PickHeatmapOfTodayCountsTodaysPicks()
    {
        // With no dates the heatmap counts today's picks, which in the seeded data are one pick of
        // 5 from place 101.
        Assert.Equal("[{\"BinLocationId\":101,\"WarehouseId\":1,\"PickCount\":1,\"PickQuantity\":5}]", await Run("QueryBinLocationPickHeatmapQuery", "{}"));
        // A start date after the end date is refused.
        Assert.Equal("refused: BIN_LOCATION_PICK_HEATMAP_INVALID_DATE_RANGE",
            await Run("QueryBinLocationPickHeatmapQuery", "{\"StartDate\":\"2025-01-16T00:00:00+01:00\",\"EndDate\":\"2025-01-15T00:00:00+01:00\"}"));
    }

    [Fact]
    public async Task BinSelectionCountsWholeUnitsWithoutPartialQuantities()
    {
        // Without partial quantities only whole units count: article 1 shows 35 on 101 and 10 on
        // 102.
        Assert.Equal("[{\"BinLocationId\":101,\"Name\":\"L-01-01\",\"Quantity\":35},{\"BinLocationId\":102,\"Name\":\"L-01-02\",\"Quantity\":10}]",
            await Run("GetArticleBinLocationsQuery", "{\"ArticleId\":1,\"WarehouseId\":1}"));
        // Article 2 on place 101 shows 12 whole units here.
        Assert.Contains("\"ArticleId\":2,\"ArticleNumber\":\"10002\",\"ArticleName\":\"Duebel 6 mm (50 Stk.)\",\"Quantity\":12}", await Run("GetBinLocationStockDetailsQuery", "{\"BinLocationId\":101}"));
        // The same query with IsTeilmengenAktiv reports the quantity 12.5, including the part
        // unit.
        Assert.Contains("\"Quantity\":12.5}", await Run("GetBinLocationStockDetailsQuery", "{\"BinLocationId\":101,\"IsTeilmengenAktiv\":true}"));
    }

    [Fact]
    public async Task StockIsFilteredByBestBeforeDateAndNeedsBinLocationOrArticle()
    {
        // The best-before bound leaves only batch CH-02 on place 102 for article 1.
        Assert.Equal("[{\"BinLocationId\":102,\"ArticleId\":1,\"Quantity\":10,\"BatchNumber\":\"CH-02\",\"SerialNumber\":\"\",\"BestBeforeDate\":\"2026-03-31T00:00:00\"}]",
            await Run("QueryStockQuery", "{\"WarehouseId\":1,\"ArticleId\":1,\"BestBeforeDateTo\":\"2026-12-31T00:00:00\"}"));
        // A warehouse alone is refused; the query needs a bin location or an article as well.
        Assert.Equal("refused: STOCK_QUERY_FILTER_REQUIRED", await Run("QueryStockQuery", "{\"WarehouseId\":1}"));
    }

    [Fact]
    public async Task MovementsAreFilteredByTargetBinLocation()
    {
        // Only the move into place 102 matches the TargetBinLocation filter.
        Assert.Equal("[{\"Time\":\"2025-01-15T11:00:00\",\"Article\":1,\"SourceBinLocation\":101,\"TargetBinLocation\":102,\"Quantity\":10}]",
            await Run("QueryStockMovementHistoryQuery", "{\"WarehouseId\":1,\"TargetBinLocation\":102}"));
    }

    [Fact]
    public async Task EmployeesAreShownWhereTheyWereLastSeen()
    {
        // Each employee is listed at one place, the last seen. User 1 is at 102, and place 101
        // appears for no one.
        string all = await Run("QueryEmployeeLocationsQuery", "{\"WarehouseId\":1}");

        Assert.Contains("{\"UserId\":1,\"UserName\":\"admin\",\"BinLocationId\":102,", all);
        Assert.DoesNotContain("\"BinLocationId\":101", all);
        // Filtering by activity type 2 puts user 2 first.
        Assert.StartsWith("[{\"UserId\":2,", await Run("QueryEmployeeLocationsQuery", "{\"WarehouseId\":1,\"ActivityTypeIds\":[2]}"));
        // UserId 0 fails validation.
        Assert.Equal("refused: EMPLOYEE_LOCATION_VALIDATION_FAILED", await Run("QueryEmployeeLocationQuery", "{\"WarehouseId\":1,\"UserId\":0}"));
    }

    [Fact]
    public async Task PackageCompletionDataIsReadBackWithTheNewShippingMethod()
    {
        // Sets shipping method 2 and weight 3.1 on package key 1, which is then read back through
        // its package number.
        Assert.Equal("done", await Run("UpdatePackageCompletionDataCommand", "{\"PackageKey\":1,\"ShippingMethodKey\":2,\"Weight\":3.1}"));

        string package = await Run("PackageIdQuery", "{\"PackageId\":\"100001\"}");

        Assert.Contains("\"VersandArt\":2,\"Weight\":3.1,\"PackageId\":\"100001\"", package);
        Assert.Contains("\"VersandartName\":\"Spedition\"", package);
        // The order's shipment state is answered as "TeilweiseAusgeliefert".
        Assert.Equal("\"TeilweiseAusgeliefert\"", await Run("OrderShipmentStateQuery", "{\"AuftragKey\":5001}"));
    }

    [Fact]
    public async Task WeightIsCalculatedBySuccessiveCallsOfOneService()
    {
        // Worked: two items of 0.5 give 1.0, and adding the additional weight 0.2 gives 1.2, which
        // is also the final weight.
        await Run("IWeightCalculationService.SetConfig", "{\"config\":{\"WeightObligation\":\"Recorded\",\"AdditionalWeight\":0.2}}");
        await Run("IWeightCalculationService.SetPackageContents", "{\"packageContents\":[{\"PosId\":1,\"ShippingWeight\":0.5,\"Quantity\":2}]}");

        Assert.Equal("{\"CalculatedWeight\":1.2,\"FinalWeight\":1.2}", await Run("IWeightCalculationService.Invoke", "{}"));
        // After the config is cleared, the next Invoke is refused with ArgumentNullException.
        await Run("IWeightCalculationService.SetConfig", "{\"config\":null}");
        Assert.StartsWith("refused: ArgumentNullException", await Run("IWeightCalculationService.Invoke", "{}"));
    }

    [Fact]
    public async Task CompletedPackingSessionRaisesBookingAndWeightEvents()
    {
        // The order is started before its booking completes, so the publisher records start,
        // partial booking and weight update in that order.
        Assert.Equal("done", await Run("IPackingSessionService.StartOrder", "{\"pickListId\":1,\"orderId\":5001}"));
        await Run("IPackingSessionService.CompleteOrderBooking",
            "{\"orderId\":5001,\"deliveryNoteId\":7001,\"isPartialDelivery\":true,\"shippingMethodId\":1,\"packages\":[{\"PackageId\":\"100001\",\"FinalWeight\":2.7}]}");

        // The cast succeeding shows the registered publisher is the recording
        // PackingEventPublisher, whose Events list is read here.
        var events = ((PackingEventPublisher)_host.Services.GetRequiredService<IPackingEventPublisher>()).Events;
        Assert.Equal(["RaiseOrderStarted", "RaiseOrderBookedPartially", "RaiseWeightUpdated"], events.Select(e => e.Name));
        // The weight event carries order id, package id and final weight, taken from the
        // completion request.
        Assert.Equal([5001, "100001", 2.7m], events[2].Arguments);
    }

    [Fact]
    public async Task RepackIsLoggedOnBothPackages()
    {
        // The request asks to move 7 while the source item holds only 5.
        Assert.Equal("done", await Run("IRepackService.Repack",
            "{\"sourcePackage\":{\"PackageContainerId\":1,\"Items\":[{\"PosId\":1,\"ItemNumber\":\"10001\",\"Quantity\":5}]},\"targetPackage\":{\"PackageContainerId\":2},"
            + "\"repackContentItems\":[{\"PosId\":1,\"Quantity\":7,\"Type\":\"Normal\"}]}"));

        // no more than the source holds is moved
        Assert.Equal("[{\"PosId\":1,\"Quantity\":5,\"Type\":\"Normal\",\"ItemNumber\":\"10001\"}]", await Run("IRepackService.GetContentItemChangelogForPackage", "{\"packageId\":2}"));
        // The source package's log records the same move as -5.
        Assert.Contains("\"Quantity\":-5", await Run("IRepackService.GetContentItemChangelogForPackage", "{\"packageId\":1}"));
        // A null source package is refused with ArgumentNullException.
        Assert.StartsWith("refused: ArgumentNullException", await Run("IRepackService.Repack", "{\"sourcePackage\":null,\"targetPackage\":{},\"repackContentItems\":[]}"));
    }

    [Fact]
    public async Task OnlyTheSeededReturnIsRegistered()
    {
        // Only return key 1 is seeded, so key 2 answers false.
        Assert.Equal("true", await Run("IsReturnRegisteredQuery", "{\"ReturnKey\":1}"));
        Assert.Equal("false", await Run("IsReturnRegisteredQuery", "{\"ReturnKey\":2}"));
    }

    [Fact]
    public async Task PicklistCreatedForTheOpenOrderIsOpen()
    {
        // Sets the warehouse that the following pick-list call works in.
        await Run("IWmsApplicationService.SetWarenlager", "{\"warenlagerKey\":1}");
        // The new pick list gets key 2, following the seeded pick list 1.
        Assert.Equal("{\"kPickliste\":2,\"cPicklisteNr\":\"PL-1002\"}", await Run("IWmsApplicationService.CreatePicklisteAsync", "{\"picklistenVorlageKey\":1}"));

        string open = await Run("QueryOpenPicklistsQuery", "{\"WarehouseId\":1}");

        // Seeded pick list 1 has two positions, one of them open, and the new list has one open
        // position.
        Assert.Contains("{\"PositionCount\":2,\"OpenPositionCount\":1,\"PicklistId\":1,", open);
        Assert.Contains("{\"PositionCount\":1,\"OpenPositionCount\":1,\"PicklistId\":2,\"WarehouseId\":1,\"Number\":\"PL-1002\",", open);
    }

    [Fact]
    public async Task GoodsReceiptScreenShowsTheRequestsWarehouseWorkstationAndUser()
    {
        // With no arguments the context comes from the host's own request data: warehouse 1,
        // receiving place 104 and user 1.
        string context = await Run("GetGoodsReceiptScreenContextQuery", "{}");

        Assert.StartsWith("{\"WarehouseId\":1,\"IsStandardWarehouse\":false,\"IsWmsWarehouse\":true,\"IsMhdActive\":true,", context);
        Assert.EndsWith("\"CurrentReceivingBinId\":104,\"CurrentReceivingBinName\":\"WE-01\",\"LocalReceivingBinId\":104,\"AutostorePortId\":null,\"UserId\":1,\"UserName\":\"admin\"}", context);
    }

    [Fact]
    public async Task NullInventoryEmptiesTheAutomaticStorageBin()
    {
        await Run("IWmsInventoryService.SetWarenlager", "{\"warenlagerKey\":1}");
        // Place 103 is the only automatic bin listed for inventory 1.
        Assert.Equal("[{\"kWarenLagerPlatz\":103,\"Name\":\"AS-01\"}]", await Run("IWmsInventoryService.LoadInventoryAutostoreBinsAsync", "{\"inventoryKey\":1}"));

        // The null inventory answers true and leaves no stock on place 103, as the stock query
        // below shows.
        Assert.Equal("true", await Run("IWmsInventoryService.BookNullInventoryForBinsAsync", "{\"platzKeys\":[103],\"comment\":\"Nullinventur\"}"));

        Assert.Equal("[]", await Run("QueryStockQuery", "{\"WarehouseId\":1,\"BinLocationId\":103}"));
        // Inventory key 0 is refused as out of range.
        Assert.StartsWith("refused: ArgumentOutOfRangeException", await Run("IWmsInventoryService.LoadInventoryAutostoreBinsAsync", "{\"inventoryKey\":0}"));
    }

    [Fact]
    public async Task BinLocationChangedToAutomaticJoinsTheInventorysAutomaticBins()
    {
        await Run("IWmsWarehouseLocationService.SetWarehouseId", "{\"warehouseId\":1}");
        // A known place answers true, the unknown 999 false instead of an error.
        Assert.Equal("true", await Run("IWmsWarehouseLocationService.ChangeWarehouseLocationTypeToAutomaticAsync", "{\"locationId\":101}"));
        Assert.Equal("false", await Run("IWmsWarehouseLocationService.ChangeWarehouseLocationTypeToAutomaticAsync", "{\"locationId\":999}"));
        await Run("IWmsInventoryService.SetWarenlager", "{\"warenlagerKey\":1}");

        // After the change, place 101 appears among the inventory's automatic bins.
        Assert.StartsWith("[{\"kWarenLagerPlatz\":101,", await Run("IWmsInventoryService.LoadInventoryAutostoreBinsAsync", "{\"inventoryKey\":1}"));
        // Location 0 throws ArgumentException instead of answering false.
        Assert.StartsWith("refused: ArgumentException", await Run("IWmsWarehouseLocationService.ChangeWarehouseLocationTypeToTransferAsync", "{\"locationId\":0}"));
    }

    [Fact]
    public void EveryHandlerAndServiceTheModuleRegistersResolves()
    {
        // Configure runs into a fresh registrar only to list the service types. They are resolved
        // in a scope of the host's container, so scoped registrations can resolve too.
        var registrations = new TypeRegistrar();
        new WmsDomainModule().Configure(registrations);

        using IServiceScope scope = _host.Services.CreateScope();
        Assert.All(registrations, registration => Assert.NotNull(scope.ServiceProvider.GetRequiredService(registration.ServiceType)));
    }
}
