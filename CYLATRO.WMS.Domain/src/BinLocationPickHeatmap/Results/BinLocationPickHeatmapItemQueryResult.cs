using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.BinLocationPickHeatmap.Models;

namespace CYLATRO.WMS.Domain.BinLocationPickHeatmap.Results;

/// <summary>
/// Represents a bin location pick heatmap item query result implementation.
/// </summary>
public sealed class BinLocationPickHeatmapItemQueryResult : IBinLocationPickHeatmapItem
{
    /// <inheritdoc />
    public required WarenLagerPlatzKey BinLocationId { get; set; }

    /// <inheritdoc />
    public required WarenlagerKey WarehouseId { get; set; }

    /// <inheritdoc />
    public int PickCount { get; set; }

    /// <inheritdoc />
    public decimal PickQuantity { get; set; }
}
