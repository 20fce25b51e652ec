/*
 * Shared FluentValidation rule extensions for zone validators, each attaching a fixed error code
 * and message to its rule. The two id rules accept only values greater than zero, so 1 passes and
 * 0 or any negative number fails.
 */
using System;
using FluentValidation;

namespace CYLATRO.WMS.Domain.WarehouseZone.ValidationRules;

internal static class WarehouseZoneValidationRules
{
    internal static IRuleBuilderOptions<T, int> MustBeValidZoneId<T>(this IRuleBuilder<T, int> ruleBuilder)
    {
        return ruleBuilder.GreaterThan(0)
            .WithErrorCode("WAREHOUSE_ZONE_INVALID_ZONE_ID")
            .WithMessage("Zone ID must be greater than zero.");
    }

    internal static IRuleBuilderOptions<T, int> MustBeValidWarehouseId<T>(this IRuleBuilder<T, int> ruleBuilder)
    {
        return ruleBuilder.GreaterThan(0)
            .WithErrorCode("WAREHOUSE_ZONE_INVALID_WAREHOUSE_ID")
            .WithMessage("Warehouse ID must be greater than zero.");
    }

    /// <summary>
    /// This rule ignores the validated property value and passes only when the supplied delegate
    /// returns true; the delegate is called when validation runs, not when the rule is built.
    /// </summary>
    internal static IRuleBuilderOptions<T, TProperty> MustBeExistingZone<T, TProperty>(
        this IRuleBuilder<T, TProperty> ruleBuilder,
        Func<bool> zoneExistsInContext)
    {
        return ruleBuilder.Must(_ => zoneExistsInContext())
            .WithErrorCode("WAREHOUSE_ZONE_NOT_FOUND")
            .WithMessage("Warehouse zone was not found.");
    }
}
