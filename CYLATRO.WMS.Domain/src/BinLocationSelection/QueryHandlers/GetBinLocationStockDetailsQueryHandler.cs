using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationSelection;

namespace CYLATRO.WMS.Domain.BinLocationSelection.QueryHandlers;

/// <summary>
/// Handles queries that return all stock detail entries for a bin location.
/// </summary>
public sealed class GetBinLocationStockDetailsQueryHandler : IQueryHandler<GetBinLocationStockDetailsQuery, IReadOnlyList<BinLocationStockItemDto>>
{
    /// <summary>
    /// Shared repository type with the other bin location selection handlers.
    /// </summary>
    private readonly IBinLocationSelectionRepository _repository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="repository">The bin location selection repository.</param>
    public GetBinLocationStockDetailsQueryHandler(IBinLocationSelectionRepository repository)
    {
        _repository = repository;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<BinLocationStockItemDto>> HandleAsync(
        [Instrument] GetBinLocationStockDetailsQuery query,
        CancellationToken cancellationToken = default)
    {
        // No validation happens here; an invalid bin location ID reaches the repository unchanged.
        return _repository.GetBinLocationStockDetailsAsync(
            query.BinLocationId,
            query.IsTeilmengenAktiv,
            query.LanguageId,
            cancellationToken);
    }
}
