/*
 * Rejects a warehouse zones query whose warehouse identifier, cast to int, is not above zero,
 * reporting WAREHOUSE_ZONE_INVALID_WAREHOUSE_ID; warehouse id 0 fails and 1 passes.
 */
using FluentValidation;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;
using static CYLATRO.WMS.Domain.WarehouseZone.ValidationRules.WarehouseZoneValidationRules;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries.Validators;

internal sealed class QueryWarehouseZonesQueryValidator : FluentValidationQueryValidator<QueryWarehouseZonesQuery>
{
    public QueryWarehouseZonesQueryValidator()
    {
        RuleFor(x => (int)x.WarehouseId.GetIdentifier())
            .MustBeValidWarehouseId();
    }
}
