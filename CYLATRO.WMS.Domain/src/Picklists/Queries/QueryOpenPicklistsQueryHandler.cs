/*
 * Answers the open-pick-lists query by passing the whole query object and the cancellation token
 * straight to the pick-list query repository, which builds the result list. The handler adds no
 * filtering or mapping of its own.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Picklists;
using CYLATRO.WMS.Domain.Contracts.Picklists.Queries;

namespace CYLATRO.WMS.Domain.Picklists.Queries;

internal sealed class QueryOpenPicklistsQueryHandler
    : IQueryHandler<QueryOpenPicklistsQuery, IReadOnlyList<IPickListWithGeneralPositionInfoItem>>
{
    private readonly IPicklistQueryRepository _repository;

    public QueryOpenPicklistsQueryHandler(IPicklistQueryRepository repository)
        => _repository = repository;

    public Task<IReadOnlyList<IPickListWithGeneralPositionInfoItem>> HandleAsync(
        QueryOpenPicklistsQuery query,
        CancellationToken cancellationToken = default)
        => _repository.QueryOpenPicklistsAsync(query, cancellationToken);
}
