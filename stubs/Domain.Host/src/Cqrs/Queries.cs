// Stand-in for the host's CYLATRO.Framework.CQRS query abstractions (only what CYLATRO.WMS.Domain uses).
using FluentValidation;
using FluentValidation.Results;

namespace CYLATRO.Framework.CQRS.Queries.Abstractions;

/// <summary>A query whose handler returns a <typeparamref name="TResult"/>.</summary>
public interface IQuery<TResult>
{
}

public interface IQueryHandler<in TQuery, TResult>
{
    Task<TResult> HandleAsync(TQuery query, CancellationToken cancellationToken = default);
}

/// <summary>Per-dispatch state shared by a query's validators and its handler (one instance per dispatch scope).</summary>
public interface IQueryContext<TQuery>
{
}

/// <summary>Runs before the handler; an invalid result stops the dispatch.</summary>
public interface IQueryValidator<TQuery>
{
    Task<ValidationResult> ValidateAsync(TQuery query, CancellationToken cancellation = default);
}

/// <summary>FluentValidation-based query validator.</summary>
public abstract class FluentValidationQueryValidator<TQuery> : AbstractValidator<TQuery>, IQueryValidator<TQuery>
{
}

/// <summary>Dispatches queries to their handler through the container, validators first.</summary>
public interface IQueriesMediator
{
    Task<TResult> QueryAsync<TResult>(IQuery<TResult> query, CancellationToken cancellationToken = default);
}
