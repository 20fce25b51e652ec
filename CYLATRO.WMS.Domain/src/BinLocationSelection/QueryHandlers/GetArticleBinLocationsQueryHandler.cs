using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Framework.Core.Telemetry;
using CYLATRO.WMS.Domain.Contracts.BinLocationSelection;

namespace CYLATRO.WMS.Domain.BinLocationSelection.QueryHandlers;

/// <summary>
/// Handles queries that returns bin locations with aggregated stock quantity for an article.
/// </summary>
public sealed class GetArticleBinLocationsQueryHandler : IQueryHandler<GetArticleBinLocationsQuery, IReadOnlyList<ArticleBinLocationDto>>
{
    /// <summary>
    /// Shared repository type with the other bin location selection handlers.
    /// </summary>
    private readonly IBinLocationSelectionRepository _repository;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="repository">The bin location selection repository.</param>
    public GetArticleBinLocationsQueryHandler(IBinLocationSelectionRepository repository)
    {
        _repository = repository;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<ArticleBinLocationDto>> HandleAsync(
        [Instrument] GetArticleBinLocationsQuery query,
        CancellationToken cancellationToken = default)
    {
        // Arguments are passed straight through with no checks, so any range rules on the article,
        // warehouse or state values must be enforced by a validator or the repository.
        return _repository.GetArticleBinLocationsAsync(
            query.ArticleId,
            query.WarehouseId,
            query.KZustand,
            query.IsTeilmengenAktiv,
            cancellationToken);
    }
}
