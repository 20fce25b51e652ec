using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands.Contexts;

/// <summary>
/// Stores resolved state for UpdateWarehouseZoneMetadataCommand validation.
/// </summary>
public sealed class UpdateWarehouseZoneMetadataContext : ICommandContext<UpdateWarehouseZoneMetadataCommand>
{
    /// <summary>
    /// Gets or sets the target zone.
    /// </summary>
    public IWarehouseZoneListItem? Zone { get; set; }
}
