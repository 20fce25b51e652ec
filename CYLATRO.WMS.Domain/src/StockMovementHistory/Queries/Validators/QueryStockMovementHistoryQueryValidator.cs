using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.StockMovementHistory.Queries;
using CYLATRO.WMS.Domain.StockMovementHistory.ValidationRules;

namespace CYLATRO.WMS.Domain.StockMovementHistory.Queries.Validators;

/// <summary>
/// Validator for <see cref="QueryStockMovementHistoryQuery"/>.
/// </summary>
internal sealed class QueryStockMovementHistoryQueryValidator : FluentValidationQueryValidator<QueryStockMovementHistoryQuery>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="QueryStockMovementHistoryQueryValidator"/> class.
    /// </summary>
    public QueryStockMovementHistoryQueryValidator()
    {
        // The identifier is cast to int before the positive check, which matches the int rule
        // builder that MustBeValidWarehouseId expects.
        RuleFor(x => (int)x.WarehouseId.GetIdentifier())
            .MustBeValidWarehouseId();
    }
}
