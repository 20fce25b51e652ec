/*
 * Sends requests to the example host the way its command line would, as a type name plus JSON
 * arguments, and compares the text answers. Run parses the pair with DomainHost.ReadRequest and
 * awaits RunAsync on the same host. State therefore carries over between calls within a test, so a
 * created record can be locked, zoned or queried next. xUnit builds a new class instance per test,
 * so each test starts on a fresh host. Answers are a new key, "done", serialized JSON, or
 * "refused: " followed by an error code or exception text.
 */
using WmsDomainHost;

namespace CYLATRO.WMS.Domain.Tests;

/// <summary>Requests as the example host reads them from its command line: type name and JSON arguments.</summary>
public class HostExampleTests
{
    private readonly DomainHost _host = new DomainHost();

    private Task<string> Run(string typeName, string json) => _host.RunAsync(DomainHost.ReadRequest(typeName, json));

    [Fact]
    public async Task LockedBinLocationIsReadBackLocked()
    {
        // The create answer is the new key 1, which the following requests name.
        Assert.Equal("1", await Run("CreateBinLocationCommand", "{\"WarehouseId\":1,\"Name\":\"A-01-01\",\"Type\":1}"));
        Assert.Equal("done", await Run("LockBinLocationCommand", "{\"BinLocationId\":1}"));

        string binLocation = await Run("GetBinLocationByIdQuery", "{\"BinLocationId\":1}");

        Assert.Contains("\"Name\":\"A-01-01\"", binLocation);
        Assert.Contains("\"Status\":\"Locked\"", binLocation);
    }

    [Fact]
    public async Task BinLocationAddedToZoneIsListedInTheZone()
    {
        await Run("CreateBinLocationCommand", "{\"WarehouseId\":1,\"Name\":\"K-01\",\"Type\":1}");
        Assert.Equal("1", await Run("CreateWarehouseZoneCommand", "{\"WarehouseId\":1,\"Code\":\"KOMM\",\"Description\":\"Kommissionierzone\",\"ZoneType\":1}"));
        await Run("AddBinLocationsToZoneCommand", "{\"ZoneId\":1,\"BinLocationIds\":[1]}");

        // The zone listing carries the bin location's name along with both keys.
        Assert.Equal("[{\"ZoneId\":1,\"BinLocationId\":1,\"Name\":\"K-01\"}]", await Run("QueryZoneBinLocationsQuery", "{\"ZoneId\":1}"));
        Assert.Contains("\"Description\":\"Kommissionierzone\"", await Run("GetZoneByIdQuery", "{\"ZoneId\":1}"));
    }

    [Fact]
    public async Task ShippingBoxAssignedToBinLocationIsListedThere()
    {
        await Run("CreateBinLocationCommand", "{\"WarehouseId\":1,\"Name\":\"V-01\",\"Type\":1}");
        Assert.Equal("1", await Run("CreateShippingBoxCommand", "{\"WarehouseId\":1,\"DisplayId\":\"BOX-001\",\"TypeId\":1}"));
        Assert.Equal("done", await Run("AssignShippingBoxToLocationCommand", "{\"ShippingBoxId\":1,\"BinLocationId\":1}"));

        Assert.Equal("[{\"ShippingBoxId\":1,\"WarehouseId\":1,\"DisplayId\":\"BOX-001\",\"TypeId\":1,\"BinLocationId\":1}]",
            await Run("QueryShippingBoxesQuery", "{\"WarehouseId\":1}"));
        // Repeating the same assignment is refused with an error code instead of being answered
        // done.
        Assert.Equal("refused: SHIPPING_BOX_ALREADY_AT_BIN_LOCATION", await Run("AssignShippingBoxToLocationCommand", "{\"ShippingBoxId\":1,\"BinLocationId\":1}"));
    }

    [Fact]
    public async Task ShippingBoxOfUnknownTypeIsRefused()
    {
        // TypeId 9 is not a known box type, so the create is refused.
        string answer = await Run("CreateShippingBoxCommand", "{\"WarehouseId\":1,\"DisplayId\":\"BOX-002\",\"TypeId\":9}");

        Assert.Equal("refused: SHIPPING_BOX_TYPE_NOT_FOUND", answer);
        // The refusal leaves no box in the host's data.
        Assert.Empty(_host.Data.ShippingBoxes);
    }

    [Fact]
    public async Task SsccNumberForWarehouseWithoutSettingsIsRefused()
    {
        // Warehouse 2 has no settings, and the refusal names the base number as too short.
        string answer = await Run("CreateSsccNumberCommand", "{\"WarenlagerKey\":2}");

        Assert.StartsWith("refused: BaseNumberLengthTooShort", answer);
    }

    [Fact]
    public async Task IdenticalUntouchedReturnPositionsSelectTheLowestKey()
    {
        // Both candidates are untouched and hold the same quantities. The answer picks key 4, the
        // lower one, needs no dialog, and flags that the requested 3 exceeds the open 2.
        string answer = await Run("ResolveBookingCandidateQuery",
            "{\"Candidates\":[{\"OrderPositionKey\":7,\"Quantity\":2,\"OpenQuantity\":2},{\"OrderPositionKey\":4,\"Quantity\":2,\"OpenQuantity\":2}],\"RequestedQuantity\":3}");

        Assert.Equal("{\"NoOpenPosition\":false,\"RequiresDialog\":false,\"AutoSelectedOrderPositionKey\":4,\"ExceedsOpenQuantity\":true}", answer);
    }

    [Fact]
    public async Task ReturnQuantityOfZeroIsRefused()
    {
        // A requested quantity of 0 is refused with an error code even though a candidate exists.
        string answer = await Run("ResolveBookingCandidateQuery", "{\"Candidates\":[{\"OrderPositionKey\":4,\"Quantity\":1,\"OpenQuantity\":1}],\"RequestedQuantity\":0}");

        Assert.StartsWith("refused: RESOLVE_BOOKING_CANDIDATE_INVALID_QUANTITY", answer);
    }

    [Fact]
    public async Task BoxScanOfPickingTrolleyFindsItsPicklist()
    {
        // no pick list has the number WAGEN-01, so the scan is taken as a picking trolley name
        Assert.Equal("1", await Run("FindPicklisteForBoxScanQuery", "{\"ScanInput\":\"WAGEN-01\"}"));
        // An unmatched scan is refused with the exception type and its message.
        Assert.Equal("refused: NoPicklistForScanInputException: No pick list matches the scan 'BOX-404'.", await Run("FindPicklisteForBoxScanQuery", "{\"ScanInput\":\"BOX-404\"}"));
    }
}
