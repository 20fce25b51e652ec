using FluentValidation;

namespace CYLATRO.WMS.Domain.StockMovementHistory.ValidationRules;

/// <summary>
/// Contains validation rules for stock movement history queries.
/// </summary>
internal static class StockMovementHistoryValidationRules
{
    /// <summary>
    /// Validates that a warehouse ID is greater than zero.
    /// </summary>
    /// <typeparam name="T">The type being validated.</typeparam>
    /// <param name="ruleBuilder">The rule builder for the warehouse ID property.</param>
    /// <returns>The rule builder options for further chaining.</returns>
    internal static IRuleBuilderOptions<T, int> MustBeValidWarehouseId<T>(this IRuleBuilder<T, int> ruleBuilder)
    {
        // Zero and negative identifiers are both rejected; the error code lets callers tell this
        // failure apart from others.
        return ruleBuilder
            .GreaterThan(0)
            .WithErrorCode("STOCK_MOVEMENT_HISTORY_INVALID_WAREHOUSE_ID")
            .WithMessage("Warehouse ID must be greater than zero.");
    }
}
