/*
 * Defines warehouse zones: a write repository, a read repository, the zone shapes they exchange,
 * and command and query messages for the CQRS framework. Writes go through WarehouseZoneDto and
 * typed keys, with CodeExistsAsync and WarehouseExistsAsync available as checks. Reads return
 * IQueryable sources, so callers can add filters, sorting or paging before anything is fetched.
 * Bin locations are attached to and detached from a zone as lists of WarenLagerPlatzKey.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models;

namespace CYLATRO.WMS.Domain.Contracts.WarehouseZone
{
    /// <summary>
    /// Write side of warehouse zones.
    /// </summary>
    public interface IWarehouseZoneCommandRepository
    {
        Task<bool> WarehouseExistsAsync(WarenlagerKey warehouseId, CancellationToken cancellationToken);

        /// <summary>
        /// True when a zone of the warehouse has the code; the excluded zone (if any) does not count.
        /// </summary>
        Task<bool> CodeExistsAsync(WarenlagerKey warehouseId, string code, WarenLagerBereichKey? excludeZoneId, CancellationToken cancellationToken);

        /// <summary>Stores a new zone and returns its key.</summary>
        Task<WarenLagerBereichKey> AddAsync(WarehouseZoneDto zone, CancellationToken cancellationToken);

        /// <summary>
        /// SaveAsync takes the whole DTO while delete needs only the zone key; the only zone key
        /// SaveAsync can see is the DTO's Id.
        /// </summary>
        Task SaveAsync(WarehouseZoneDto zone, CancellationToken cancellationToken);

        Task DeleteAsync(WarenLagerBereichKey zoneId, CancellationToken cancellationToken);

        /// <summary>
        /// Both bin methods take a list of location keys for one zone, so many locations change in
        /// one call; the matching commands default that list to an empty array.
        /// </summary>
        Task AddBinLocationsAsync(WarenLagerBereichKey zoneId, IReadOnlyList<WarenLagerPlatzKey> binLocationIds, CancellationToken cancellationToken);

        Task RemoveBinLocationsAsync(WarenLagerBereichKey zoneId, IReadOnlyList<WarenLagerPlatzKey> binLocationIds, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Read side of warehouse zones.
    /// </summary>
    public interface IWarehouseZoneQueryRepository
    {
        /// <summary>Returns the zone, or null when none has the id.</summary>
        IWarehouseZoneListItem? GetZoneById(WarenLagerBereichKey zoneId);

        /// <summary>
        /// Unlike GetZoneById, which returns one item or null, these return unexecuted queries, so
        /// enumerating a result again runs its query again.
        /// </summary>
        IQueryable<ZoneTypeDto> GetZoneTypes();

        IQueryable<IWarehouseZoneListItem> QueryWarehouseZones(WarenlagerKey warehouseId);

        IQueryable<IZoneBinLocationItem> QueryZoneBinLocations(WarenLagerBereichKey zoneId);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.WarehouseZone.Models
{
    /// <summary>
    /// A zone as it is written to storage.
    /// </summary>
    public sealed class WarehouseZoneDto
    {
        /// <summary>
        /// The defaults give fresh key objects and empty strings, so a new DTO never holds null in
        /// these properties; ZoneType defaults to 0.
        /// </summary>
        public WarenLagerBereichKey Id { get; set; } = new WarenLagerBereichKey();

        public WarenlagerKey WarehouseId { get; set; } = new WarenlagerKey();

        public string Code { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public int ZoneType { get; set; }
    }

    public interface IWarehouseZoneListItem
    {
        WarenLagerBereichKey ZoneId { get; }

        WarenlagerKey WarehouseId { get; }

        string Code { get; }

        string Description { get; }

        int ZoneType { get; }
    }

    /// <summary>A bin location assigned to a zone.</summary>
    public interface IZoneBinLocationItem
    {
        WarenLagerBereichKey ZoneId { get; }

        WarenLagerPlatzKey BinLocationId { get; }

        string Name { get; }
    }

    /// <summary>
    /// The rows listed by GetZoneTypes; Id is an int like the ZoneType fields of the DTO, the list
    /// item and the commands.
    /// </summary>
    public sealed class ZoneTypeDto
    {
        public int Id { get; set; }

        public string Name { get; set; } = string.Empty;
    }
}

namespace CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands
{
    using CYLATRO.Framework.CQRS.Commands.Abstractions;
    using CYLATRO.Shared.Patterns.Maybe;

    /// <summary>Creates a zone; the result is its key. A missing description is stored empty.</summary>
    public sealed class CreateWarehouseZoneCommand : ICommand<WarenLagerBereichKey>
    {
        public WarenlagerKey WarehouseId { get; set; } = new WarenlagerKey();

        public string Code { get; set; } = string.Empty;

        public May<string> Description { get; set; }

        public int ZoneType { get; set; }
    }

    public sealed class UpdateWarehouseZoneMetadataCommand : ICommand
    {
        public WarenLagerBereichKey ZoneId { get; set; } = new WarenLagerBereichKey();

        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Uses May&lt;string&gt; like the create command, so a description can be absent rather
        /// than null.
        /// </summary>
        public May<string> Description { get; set; }

        public int ZoneType { get; set; }
    }

    public sealed class DeleteWarehouseZoneCommand : ICommand
    {
        public WarenLagerBereichKey ZoneId { get; set; } = new WarenLagerBereichKey();
    }

    public sealed class AddBinLocationsToZoneCommand : ICommand
    {
        public WarenLagerBereichKey ZoneId { get; set; } = new WarenLagerBereichKey();

        /// <summary>
        /// Initialised to an empty array, so a command whose list was never set carries zero keys
        /// instead of null.
        /// </summary>
        public IReadOnlyList<WarenLagerPlatzKey> BinLocationIds { get; set; } = Array.Empty<WarenLagerPlatzKey>();
    }

    public sealed class RemoveBinLocationsFromZoneCommand : ICommand
    {
        public WarenLagerBereichKey ZoneId { get; set; } = new WarenLagerBereichKey();

        public IReadOnlyList<WarenLagerPlatzKey> BinLocationIds { get; set; } = Array.Empty<WarenLagerPlatzKey>();
    }
}

namespace CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries
{
    using CYLATRO.Framework.CQRS.Queries.Abstractions;

    public sealed class GetZoneByIdQuery : IQuery<IWarehouseZoneListItem>
    {
        /// <summary>
        /// Init-only, unlike the commands' settable properties, so a query's key is fixed once the
        /// object is built.
        /// </summary>
        public WarenLagerBereichKey ZoneId { get; init; } = new WarenLagerBereichKey();
    }

    public sealed class QueryWarehouseZonesQuery : IQuery<IQueryable<IWarehouseZoneListItem>>
    {
        public WarenlagerKey WarehouseId { get; init; } = new WarenlagerKey();
    }

    public sealed class QueryZoneBinLocationsQuery : IQuery<IQueryable<IZoneBinLocationItem>>
    {
        public WarenLagerBereichKey ZoneId { get; init; } = new WarenLagerBereichKey();
    }

    /// <summary>
    /// Carries no parameters: it selects every zone type rather than those of one warehouse or
    /// zone.
    /// </summary>
    public sealed class QueryZoneTypesQuery : IQuery<IQueryable<ZoneTypeDto>>
    {
    }
}
