using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;

namespace CYLATRO.WMS.Domain.WarehouseZone.Commands.Contexts;

/// <summary>
/// Stores resolved state for RemoveBinLocationsFromZoneCommand validation.
/// </summary>
public sealed class RemoveBinLocationsFromZoneContext : ICommandContext<RemoveBinLocationsFromZoneCommand>
{
    /// <summary>
    /// Gets or sets the target zone.
    /// </summary>
    public IWarehouseZoneListItem? Zone { get; set; }
}
