/*
 * Books zero-stock inventories for warehouse bins and loads the AutoStore bins of an inventory,
 * both scoped to the warehouse key held in the service. Call SetWarenlager before either
 * operation, because the key stays 0 until then and is passed both to the stock booking builder
 * and to the repository query.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Shared.Extensions;
using CYLATRO.Wawi.Warenlagerverwaltung.Core.Contracts.ApplicationServices;
using CYLATRO.WMS.Domain.Contracts.Domain.Entities;
using CYLATRO.WMS.Domain.Contracts.Inventory;
using CYLATRO.WMS.Domain.Contracts.Inventory.Operation.DataContainer;
using CYLATRO.WMS.Domain.Contracts.WMS.ApplicationService;

namespace CYLATRO.WMS.Domain.Inventory;

/// <inheritdoc cref="IWmsInventoryService"/>
internal sealed class WmsInventoryService(IStockBookingService stockBookingService, IInventoryRepository  inventoryRepository) : IWmsInventoryService
{
    public int WarenlagerKey { get; private set; }
    public void SetWarenlager(int warenlagerKey)
        => WarenlagerKey = warenlagerKey;
    
    /// <summary>
    /// An empty array returns true without creating a voucher, and a null array makes Any throw.
    /// Otherwise the voucher is saved first, the saved result is then booked, and the booking
    /// result is returned.
    /// </summary>
    public async Task<bool> BookNullInventoryForBinsAsync(WarenLagerPlatzKey[] platzKeys, string comment)
    {
        if (!platzKeys.Any())
            return true;
        
        var inventoryVoucher = stockBookingService
            .CreateInventoryBuilderForBins(new WarenlagerKey(WarenlagerKey));
        inventoryVoucher
            .ForBins(platzKeys)
            .IsNullInventory(isNullInventory: true)
            .ForceNull()
            .WithCurrentUser()
            .WithDate(DateTime.Now)
            .WithComment(comment);
        
        return await (await inventoryVoucher.SaveAsync().ConfigureAwait(false))
            .BookAsync(_ => { })
            .ConfigureAwait(false);
    }
    
    public Task<IReadOnlyCollection<IInventoryAutostoreBinEntity>> LoadInventoryAutostoreBinsAsync(
        int inventoryKey, 
        CancellationToken cancellationToken = default)
    {
        inventoryKey.ArgumentPositive(nameof(inventoryKey));
        
        return inventoryRepository.LoadInventoryAutostoreBinsAsync(inventoryKey, WarenlagerKey, cancellationToken);
    }   
}
