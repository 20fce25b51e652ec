/*
 * Validates a zone-by-id query in two stages. The FluentValidation rule requires a positive zone
 * id, and only when that passes is the zone looked up and stored in the shared query context for
 * GetZoneByIdQueryHandler. A missing zone throws a WarehouseZoneException with
 * WAREHOUSE_ZONE_NOT_FOUND instead of adding a validation failure.
 */
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using FluentValidation.Results;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Exceptions.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Queries;
using CYLATRO.WMS.Domain.WarehouseZone.Queries.Contexts;
using static CYLATRO.WMS.Domain.WarehouseZone.ValidationRules.WarehouseZoneValidationRules;

namespace CYLATRO.WMS.Domain.WarehouseZone.Queries.Validators;

internal sealed class GetZoneByIdQueryValidator : FluentValidationQueryValidator<GetZoneByIdQuery>
{
    private readonly IWarehouseZoneQueryRepository _queryRepository;
    private readonly GetZoneByIdQueryContext _context;

    public GetZoneByIdQueryValidator(
        IWarehouseZoneQueryRepository queryRepository,
        IQueryContext<GetZoneByIdQuery> context)
    {
        _queryRepository = queryRepository;
        _context = (GetZoneByIdQueryContext)context;

        // The identifier is cast to int for the rule, so a zone id of 0 or -3 fails with
        // WAREHOUSE_ZONE_INVALID_ZONE_ID, while 5 passes.
        RuleFor(x => (int)x.ZoneId.GetIdentifier())
            .MustBeValidZoneId();
    }

    public override async Task<ValidationResult> ValidateAsync(
        ValidationContext<GetZoneByIdQuery> context, CancellationToken cancellationToken = default)
    {
        var validationResult = await base.ValidateAsync(context, cancellationToken).ConfigureAwait(false);
        
        // Returning early on rule failures keeps an invalid id from reaching the repository.
        if (!validationResult.IsValid)
        {
            return validationResult;
        }

        // The lookup is synchronous and does not receive the cancellation token.
        var zone = _queryRepository.GetZoneById(context.InstanceToValidate.ZoneId);

        if (zone is null)
        {
            throw new WarehouseZoneException("WAREHOUSE_ZONE_NOT_FOUND");
        }

        // This write is the only place the handler's zone comes from; without it the handler would
        // return null.
        _context.Zone = zone;

        return validationResult;
    }
}
