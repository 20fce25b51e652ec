/*
 * Gathers the settings a goods receipt screen needs into one DTO by reading the warehouse,
 * workstation and user contexts injected into the handler. The query object itself is not read, so
 * every value comes from those three contexts and depends on how they are filled for the current
 * request. Warehouse identity, warehouse kind flags and option switches come from the warehouse
 * context, receiving bin and port data from the workstation context, and user identity from the
 * user context.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Contexts;
using CYLATRO.WMS.Domain.Contracts.Wareneingang.Models;
using CYLATRO.WMS.Domain.Contracts.Wareneingang.Queries;

namespace CYLATRO.WMS.Domain.Wareneingang.Queries;

public sealed class GetGoodsReceiptScreenContextQueryHandler
    : IQueryHandler<GetGoodsReceiptScreenContextQuery, GoodsReceiptScreenContextDto>
{
    private readonly IWarehouseContext _warehouseContext;
    private readonly IUserContext _userContext;
    private readonly IWorkstationContext _workstationContext;

    /// <summary>
    /// The constructor only stores the three contexts; none is checked for null, so a missing one
    /// fails when HandleAsync reads it.
    /// </summary>
    public GetGoodsReceiptScreenContextQueryHandler(
        IWarehouseContext warehouseContext,
        IUserContext userContext,
        IWorkstationContext workstationContext)
    {
        _warehouseContext = warehouseContext;
        _userContext = userContext;
        _workstationContext = workstationContext;
    }

    public Task<GoodsReceiptScreenContextDto> HandleAsync(
        GetGoodsReceiptScreenContextQuery query,
        CancellationToken cancellationToken = default)
    {
        // Options is read once into a local, so every option flag in the DTO comes from the same
        // options object.
        var options = _warehouseContext.Options;

        // Nothing is awaited; the values are copied into the DTO when HandleAsync runs, so later
        // reassignments of context properties don't appear in the returned DTO.
        return Task.FromResult(
            new GoodsReceiptScreenContextDto
            {
                WarehouseId = _warehouseContext.WarehouseId,
                IsStandardWarehouse = _warehouseContext.IsStandardWarehouse,
                IsWmsWarehouse = _warehouseContext.IsWmsWarehouse,
                IsMhdActive = options.IsMhdActive,
                IsChargeActive = options.IsChargeActive,
                IsTeilmengenActive = options.IsTeilmengenActive,
                UseScannerInGoodsReceipt = options.UseScannerInGoodsReceipt,
                BookToDefaultReceivingBin = options.BookToDefaultReceivingBin,
                ShowOpenOrderQuantities = options.ShowOpenOrderQuantities,
                SortArticlesByBookingDate = options.SortArticlesByBookingDate,
                CurrentReceivingBinId = _workstationContext.CurrentReceivingBinId,
                CurrentReceivingBinName = _workstationContext.CurrentReceivingBinName,
                LocalReceivingBinId = _workstationContext.LocalReceivingBinId,
                AutostorePortId = _workstationContext.AutostorePortId,
                UserId = _userContext.UserId,
                UserName = _userContext.UserName
            });
    }
}
