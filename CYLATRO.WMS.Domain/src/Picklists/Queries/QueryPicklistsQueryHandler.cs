/*
 * Answers the pick-list query with the repository's queryable of list items, wrapped in an already
 * completed task. The query object and token are not passed on, so any filtering, paging or
 * execution happens wherever the queryable is consumed.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Picklists;
using CYLATRO.WMS.Domain.Contracts.Picklists.Queries;

namespace CYLATRO.WMS.Domain.Picklists.Queries;

public sealed class QueryPicklistsQueryHandler
    : IQueryHandler<QueryPicklistsQuery, IQueryable<IPickListListItem>>
{
    private readonly IPicklistQueryRepository _repository;

    public QueryPicklistsQueryHandler(IPicklistQueryRepository repository)
        => _repository = repository;

    public Task<IQueryable<IPickListListItem>> HandleAsync(QueryPicklistsQuery query, CancellationToken cancellationToken = default)
        => Task.FromResult(_repository.QueryPicklists());
}
