/*
 * Wraps the package-id repository so callers need not supply a database connection. Each method
 * takes a connection from the application context's connection factory and passes it, with the
 * caller's argument, to the repository.
 */
using CYLATRO.Core.Contracts.Context;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Shipment.Packages.Services;

internal class LoadPackageIdService : ILoadPackageIdService
{
    private readonly IPackageIdRepository _packageIdRepository;
    /// <summary>
    /// This is optional in the constructor, but every method dereferences it with `!`, so a service
    /// built without it throws a NullReferenceException on its first call.
    /// </summary>
    private readonly IApplicationContext? _applicationContext;

    public LoadPackageIdService(IPackageIdRepository packageIdRepository, IApplicationContext? applicationContext = null)
    {
        _packageIdRepository = packageIdRepository;
        _applicationContext = applicationContext;
    }

    public async Task<string> GetPackageIdAsync(CancellationToken cancellationToken = default)
    {
        // ConfigureAwait(false) lets the continuation run without returning to the caller's
        // synchronization context.
        return await
            _packageIdRepository.GetPackageIdAsync(_applicationContext!.ConnectionFactory.GetDatabaseConnection(), cancellationToken)
                .ConfigureAwait(false);
    }

    public IReadOnlyCollection<IPackageIdent> LoadPackageId(string packageId)
    {
        return _packageIdRepository.LoadPackageId(packageId, _applicationContext!.ConnectionFactory.GetDatabaseConnection());
    }

    /// <summary>
    /// This overload looks packages up by a VersandKey instead of the package id string.
    /// </summary>
    public IReadOnlyCollection<IPackageIdent> LoadPackageId(VersandKey versandKey)
    {
        return _packageIdRepository.LoadPackageId(versandKey, _applicationContext!.ConnectionFactory.GetDatabaseConnection());
    }
}
