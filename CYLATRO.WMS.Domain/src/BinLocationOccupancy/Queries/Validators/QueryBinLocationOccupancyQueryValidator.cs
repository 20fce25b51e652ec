/*
 * Checks that an occupancy query's warehouse identifier is greater than zero, using the
 * occupancy-specific rule so that a failure carries the
 * BIN_LOCATION_OCCUPANCY_INVALID_WAREHOUSE_ID code.
 */
using FluentValidation;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.BinLocationOccupancy.ValidationRules;
using CYLATRO.WMS.Domain.Contracts.BinLocationOccupancy.Queries;

namespace CYLATRO.WMS.Domain.BinLocationOccupancy.Queries.Validators;

/// <summary>
/// Validates <see cref="QueryBinLocationOccupancyQuery"/> instances.
/// </summary>
internal sealed class QueryBinLocationOccupancyQueryValidator
    : FluentValidationQueryValidator<QueryBinLocationOccupancyQuery>
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public QueryBinLocationOccupancyQueryValidator()
    {
        // The identifier is cast to int before the greater-than-zero check, so 0 or -3 fail and 7
        // passes.
        RuleFor(x => (int) x.WarehouseId.GetIdentifier())
            .MustBeValidWarehouseId();
    }
}
