/*
 * Drives bin-location commands through the module loaded by ModuleHost, then checks the thrown
 * error and the in-memory data afterwards. Tests either send a creation command built by Create or
 * seed a record straight into the data to set up stock or status. Creation checks fail with a
 * FluentValidation ValidationException and state rules with BinLocationException, each carrying an
 * error code. The data is checked to show no record was added or removed by a refused command.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Commands;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;
using CYLATRO.WMS.Domain.Contracts.Exceptions.BinLocationManagement;
using CYLATRO.WMS.Domain.Data.InMemory;
using FluentValidation;

namespace CYLATRO.WMS.Domain.Tests;

public class BinLocationTests
{
    /// <summary>
    /// Type 1 is the bin-location type ModuleHost seeds as Standard, so only the name varies
    /// between tests.
    /// </summary>
    private static CreateBinLocationCommand Create(string name) =>
        new CreateBinLocationCommand { WarehouseId = new WarenlagerKey(ModuleHost.WarehouseId), Name = name, Type = 1 };

    [Fact]
    public async Task CreatedBinLocationIsStored()
    {
        var host = new ModuleHost();

        // The command's result is the new key, matched against the stored record's key below.
        int id = await host.Commands.SendAsync(Create("A-01-01"));

        var stored = Assert.Single(host.Data.BinLocations);
        Assert.Equal(id, stored.BinLocationId.kWarenLagerPlatz);
        Assert.Equal("A-01-01", stored.Name);
        Assert.Equal(BinLocationStatus.Active, stored.Status);
    }

    [Fact]
    public async Task NameLongerThan50CharactersIsRefused()
    {
        var host = new ModuleHost();

        // A name of 51 characters is one over the limit, and the refusal leaves nothing stored.
        var error = await Assert.ThrowsAsync<ValidationException>(() => host.Commands.SendAsync(Create(new string('A', 51))));

        Assert.Contains(error.Errors, e => e.ErrorCode == "BIN_LOCATION_VALIDATION_FAILED");
        Assert.Empty(host.Data.BinLocations);
    }

    [Fact]
    public async Task NameInUseInTheWarehouseIsRefused()
    {
        var host = new ModuleHost();
        await host.Commands.SendAsync(Create("A-01-01"));

        // Differs from the stored name only in case, yet is still refused as a duplicate in the
        // same warehouse.
        var error = await Assert.ThrowsAsync<ValidationException>(() => host.Commands.SendAsync(Create("a-01-01")));

        Assert.Contains(error.Errors, e => e.ErrorCode == "BIN_LOCATION_NAME_DUPLICATE");
        Assert.Single(host.Data.BinLocations);
    }

    [Fact]
    public async Task BinLocationWithStockCannotBeDeleted()
    {
        var host = new ModuleHost();
        // Seeded directly with HasAvailableStock, so the delete meets a place that holds stock.
        var bin = host.Data.AddBinLocation(new BinLocationRecord
        {
            WarehouseId = new WarenlagerKey(ModuleHost.WarehouseId), Name = "B-01", Type = 1, HasAvailableStock = true
        });

        var error = await Assert.ThrowsAsync<BinLocationException>(
            () => host.Commands.SendAsync(new DeleteBinLocationCommand { BinLocationId = bin.BinLocationId }));

        Assert.Equal("BIN_LOCATION_HAS_STOCK", error.ErrorCode);
        Assert.Single(host.Data.BinLocations);
    }

    [Fact]
    public async Task LockedBinLocationCannotBeLockedAgain()
    {
        var host = new ModuleHost();
        var bin = host.Data.AddBinLocation(new BinLocationRecord
        {
            WarehouseId = new WarenlagerKey(ModuleHost.WarehouseId), Name = "B-02", Type = 1
        });

        await host.Commands.SendAsync(new LockBinLocationCommand { BinLocationId = bin.BinLocationId });
        var error = await Assert.ThrowsAsync<BinLocationException>(
            () => host.Commands.SendAsync(new LockBinLocationCommand { BinLocationId = bin.BinLocationId }));

        // bin is the stored record itself, so its status shows the first lock took effect although
        // the second was refused.
        Assert.Equal(BinLocationStatus.Locked, bin.Status);
        Assert.Equal("BIN_LOCATION_ALREADY_LOCKED", error.ErrorCode);
    }
}
