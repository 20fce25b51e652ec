/*
 * Resolves a country query to a read-only country collection by awaiting the package completion
 * service that the constructor stores. ConfigureAwait(false) lets the continuation after the
 * service call run without returning to the caller's synchronization context.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.QueryHandlers;

public class GetCountryQueryHandler : IQueryHandler<CountryQuery, IReadOnlyCollection<ICountry>>
{
    private readonly IPackageCompletionService _packageCompletionService;

    public GetCountryQueryHandler(IPackageCompletionService packageCompletionService)
    {
        _packageCompletionService = packageCompletionService;
    }

    /// <inheritdoc />
    public async Task<IReadOnlyCollection<ICountry>> HandleAsync(CountryQuery query,
        CancellationToken cancellationToken = default) =>
        await _packageCompletionService.GetCountriesAsync(query, cancellationToken).ConfigureAwait(false);
}
