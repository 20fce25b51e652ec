using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationSelection;

namespace CYLATRO.WMS.Domain.BinLocationSelection.QueryHandlers;

/// <summary>
/// Handles queries that searches bin locations within a warehouse by name prefix or bin location type name.
/// </summary>
public sealed class GetFilteredBinLocationsQueryHandler : IQueryHandler<GetFilteredBinLocationsQuery, IReadOnlyList<BinLocationDto>>
{
    /// <summary>
    /// Shared repository type with the other bin location selection handlers.
    /// </summary>
    private readonly IBinLocationSelectionRepository _repository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="repository">The bin location selection repository.</param>
    public GetFilteredBinLocationsQueryHandler(IBinLocationSelectionRepository repository)
    {
        _repository = repository;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<BinLocationDto>> HandleAsync(
        [Instrument] GetFilteredBinLocationsQuery query,
        CancellationToken cancellationToken = default)
    {
        // The search text is forwarded as given, so how empty or null text is treated depends on
        // the repository.
        return _repository.GetFilteredBinLocationsAsync(
            query.WarehouseId,
            query.SearchText,
            cancellationToken);
    }
}
