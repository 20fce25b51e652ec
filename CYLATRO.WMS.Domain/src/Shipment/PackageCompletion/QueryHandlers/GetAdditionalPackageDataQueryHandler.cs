/*
 * Answers an additional-package-data query by handing the query and cancellation token straight to
 * the injected package completion service and returning that task unchanged, with no awaiting,
 * mapping or checks of its own.
 */
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.QueryHandlers;

public class GetAdditionalPackageDataQueryHandler : IQueryHandler<AdditionalPackageDataQuery, IAdditionalPackageData>
{
    private readonly IPackageCompletionService _packageCompletionService;

    public GetAdditionalPackageDataQueryHandler(IPackageCompletionService packageCompletionService)
    {
        // Stored as given; a null service is not rejected here and would only fail when a query is
        // handled.
        _packageCompletionService = packageCompletionService;
    }

    /// <inheritdoc />
    public Task<IAdditionalPackageData> HandleAsync(AdditionalPackageDataQuery query, CancellationToken cancellationToken) =>
        _packageCompletionService.GetAdditionalPackageDataAsync(query, cancellationToken);
}
