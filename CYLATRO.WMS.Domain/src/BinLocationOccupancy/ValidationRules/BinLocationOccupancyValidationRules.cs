using FluentValidation;

namespace CYLATRO.WMS.Domain.BinLocationOccupancy.ValidationRules;

/// <summary>
/// Represents bin location occupancy validation rules.
/// </summary>
internal static class BinLocationOccupancyValidationRules
{
    /// <summary>
    /// Validates wether a warehouse ID is valid or not.
    /// </summary>
    /// <typeparam name="T">The fluent validator instance type.</typeparam>
    /// <param name="ruleBuilder">The used rule builder.</param>
    /// <returns>An <see cref="IRuleBuilderOptions{T,TProperty}"/> instance.</returns>
    internal static IRuleBuilderOptions<T, int> MustBeValidWarehouseId<T>(this IRuleBuilder<T, int> ruleBuilder) =>
        ruleBuilder
            .GreaterThan(0)
            .WithErrorCode("BIN_LOCATION_OCCUPANCY_INVALID_WAREHOUSE_ID")
            .WithMessage("Warehouse ID must be greater than zero.");
}
