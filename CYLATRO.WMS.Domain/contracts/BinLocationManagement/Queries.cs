/*
 * Query messages for reading bin locations, each an IQuery typed with its result, mirroring the
 * methods of IBinLocationQueryRepository. The status and type queries carry no parameters, and the
 * list results are nullable IQueryable values.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Models;

namespace CYLATRO.WMS.Domain.Contracts.BinLocationManagement.Queries;

public sealed class GetBinLocationByIdQuery : IQuery<IBinLocationListItem>
{
    public WarenLagerPlatzKey? BinLocationId { get; init; }
}

public sealed class GetBinLocationStatusesQuery : IQuery<IQueryable<BinLocationStatusDto>?>
{
}

public sealed class GetBinLocationTypesQuery : IQuery<IQueryable<BinLocationTypeDto>?>
{
}

/// <summary>Asks whether a name is taken in a warehouse, optionally ignoring one bin location.</summary>
public sealed class IsBinLocationNameInUseQuery : IQuery<bool>
{
    public WarenlagerKey? WarehouseId { get; init; }

    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// When set, that bin location's own name does not count, so renaming a location to its current
    /// name is not reported as taken.
    /// </summary>
    public WarenLagerPlatzKey? ExcludeBinLocationId { get; init; }
}

public sealed class QueryBinLocationsQuery : IQuery<IQueryable<IBinLocationListItem>?>
{
    public WarenlagerKey? WarehouseId { get; init; }
}
