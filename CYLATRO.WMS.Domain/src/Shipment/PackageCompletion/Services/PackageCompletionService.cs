/*
 * Implements the package completion operations by splitting them between a read repository and a
 * write repository, both supplied by the constructor. Each query method awaits the read repository
 * and, except for countries, maps the result with Mapster's Adapt into concrete DTO types that
 * callers see through their interfaces. Command methods forward their arguments unchanged to the
 * write repository. The items query handler calls GetItemsForPackageAsync first and
 * GetItemsFromDeliveryNoteAsync only when that returns nothing.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;
using CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;
using Mapster;

namespace CYLATRO.WMS.Domain.Shipment.PackageCompletion.Services;

public class PackageCompletionService : IPackageCompletionService
{
    private readonly IReadPackageCompletionRepository _readRepository;
    private readonly IWritePackageCompletionRepository _writeRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="PackageCompletionService"/> class.
    /// </summary>
    /// <param name="readRepository">Repository for reading data</param>
    /// <param name="writeRepository">Repository for writing data</param>
    public PackageCompletionService(IReadPackageCompletionRepository readRepository,
        IWritePackageCompletionRepository writeRepository)
    {
        _readRepository = readRepository;
        _writeRepository = writeRepository;
    }

    public async Task<IReadOnlyCollection<IShippingMethod>> GetShippingMethodsAsync(ShippingMethodQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _readRepository.GetShippingMethodsAsync(query, cancellationToken).ConfigureAwait(false);
        // Adapt maps the repository result into a collection of
        // PackageCompletionShippingMethodDto, which callers receive as IShippingMethod.
        return result.Adapt<IReadOnlyCollection<PackageCompletionShippingMethodDto>>();
    }

    public async Task<IReadOnlyCollection<IPackageItemData>> GetItemsForPackageAsync(PackageItemsQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _readRepository.GetItemsForPackageAsync(query, cancellationToken).ConfigureAwait(false);
        return result.Adapt<IReadOnlyCollection<PackageItemDto>>();
    }

    public async Task<IAdditionalPackageData> GetAdditionalPackageDataAsync(AdditionalPackageDataQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _readRepository.GetAdditionalPackageDataAsync(query, cancellationToken).ConfigureAwait(false);

        return result.Adapt<AdditionalPackageDataDto>();
    }

    /// <summary>
    /// The whole command goes to the write call named for shipping method and weight; which fields
    /// are persisted is decided in the repository.
    /// </summary>
    public async Task UpdatePackageCompletionDataAsync(UpdatePackageCompletionDataCommand andWeightCommand,
        CancellationToken cancellationToken) =>
        await _writeRepository.UpdateShippingMethodAndWeightAsync(andWeightCommand, cancellationToken)
            .ConfigureAwait(false);

    /// <summary>
    /// commandState is passed through as a plain int with no range check here.
    /// </summary>
    public async Task UpdatePackageStateAsync(VersandKey versandKey, int commandState,
        CancellationToken cancellationToken) =>
        await _writeRepository.UpdatePackageStateAsync(versandKey, commandState, cancellationToken)
            .ConfigureAwait(false);

    public async Task UpdatePackageAsync(UpdatePackageCommand command, CancellationToken cancellationToken) =>
        await _writeRepository.UpdatePackageAsync(command, cancellationToken);

    /// <summary>
    /// Uses the same PackageItemDto mapping as GetItemsForPackageAsync, so both item sources reach
    /// callers in one shape and the items handler can use either.
    /// </summary>
    public async Task<IReadOnlyCollection<IPackageItemData>> GetItemsFromDeliveryNoteAsync(PackageItemsQuery query,
        CancellationToken cancellationToken)
    {
        var result = await _readRepository.GetItemsFromDeliveryNoteAsync(query, cancellationToken)
            .ConfigureAwait(false);
        return result.Adapt<IReadOnlyCollection<PackageItemDto>>();
    }

    public async Task<IReadOnlyCollection<IPackageCompletionData>> GetPackageIdsAsync(PackageIdQuery query,
        CancellationToken cancellationToken)
    {
        var ids = await _readRepository.GetPackageIdsFromQueryAsync(query, cancellationToken).ConfigureAwait(false);
        // Maps to PackageCompletionDto records even though the repository method is named for ids.
        return ids.Adapt<IReadOnlyCollection<PackageCompletionDto>>();
    }

    public async Task<IReadOnlyCollection<ICountry>> GetCountriesAsync(CountryQuery query,
        CancellationToken cancellationToken)
    {
        // Returned without Adapt, so callers get the repository's own ICountry collection.
        var result = await _readRepository.GetCountriesAsync(query, cancellationToken).ConfigureAwait(false);
        return result;
    }
}
