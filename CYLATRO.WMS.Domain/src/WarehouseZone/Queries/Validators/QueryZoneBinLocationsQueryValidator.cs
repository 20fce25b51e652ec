/*
 * Rejects a zone bin locations query whose zone identifier, cast to int, is not above zero,
 * reporting WAREHOUSE_ZONE_INVALID_ZONE_ID; zone id 0 fails and 1 passes.
 */
using FluentValidation;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;
using static CYLATRO.WMS.Domain.WarehouseZone.ValidationRules.WarehouseZoneValidationRules;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries.Validators;

internal sealed class QueryZoneBinLocationsQueryValidator : FluentValidationQueryValidator<QueryZoneBinLocationsQuery>
{
    public QueryZoneBinLocationsQueryValidator()
    {
        RuleFor(x => (int)x.ZoneId.GetIdentifier())
            .MustBeValidZoneId();
    }
}
