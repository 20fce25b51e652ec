using FluentValidation;

namespace CYLATRO.WMS.Domain.BinLocationManagement.ValidationRules;

/// <summary>
/// Represents bin location validation rules.
/// </summary>
internal static class BinLocationValidationRules
{
    /// <summary>
    /// Validates wether a bin location ID is valid or not.
    /// </summary>
    /// <typeparam name="T">The fluent validator instance type.</typeparam>
    /// <param name="ruleBuilder">The used rule builder.</param>
    /// <returns>An <see cref="IRuleBuilderOptions{T,TProperty}"/> instance.</returns>
    internal static IRuleBuilderOptions<T, int> MustBeValidBinLocationId<T>(this IRuleBuilder<T, int> ruleBuilder) =>
        ruleBuilder
            .GreaterThan(0)
            .WithErrorCode("BIN_LOCATION_INVALID_BIN_LOCATION_ID")
            .WithMessage("Bin location ID must be greater than zero.");

    /// <summary>
    /// Validates wether a warehouse ID is valid or not.
    /// </summary>
    /// <typeparam name="T">The fluent validator instance type.</typeparam>
    /// <param name="ruleBuilder">The used rule builder.</param>
    /// <returns>An <see cref="IRuleBuilderOptions{T,TProperty}"/> instance.</returns>
    internal static IRuleBuilderOptions<T, int> MustBeValidWarehouseId<T>(this IRuleBuilder<T, int> ruleBuilder) =>
        ruleBuilder
            .GreaterThan(0)
            .WithErrorCode("BIN_LOCATION_INVALID_WAREHOUSE_ID")
            .WithMessage("Warehouse ID must be greater than zero.");

    /// <summary>
    /// Validates whether a bin location exists within the current validation context.
    /// </summary>
    /// <typeparam name="T">The fluent validator instance type.</typeparam>
    /// <typeparam name="TProperty">The property type.</typeparam>
    /// <param name="ruleBuilder">The rule builder to attach the validation rule to.</param>
    /// <param name="binLocationExistsInContext">A function that determines whether the bin location is present in the pre-loaded validation context.</param>
    /// <returns>An <see cref="IRuleBuilderOptions{T,TProperty}"/> instance.</returns>
    internal static IRuleBuilderOptions<T, TProperty> MustBeExistingBinLocation<T, TProperty>(
        this IRuleBuilder<T, TProperty> ruleBuilder,
        Func<bool> binLocationExistsInContext) =>
        ruleBuilder
            .Must(_ => binLocationExistsInContext())
            .WithErrorCode("BIN_LOCATION_NOT_FOUND")
            .WithMessage("Bin location was not found.");
}
