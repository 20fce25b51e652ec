/*
 * Declares the contracts for packing an order. IPackageService holds one order's packages and
 * edits their content lines, weights and ids. IRepackService moves lines between packages and
 * keeps a changelog. IPackingSessionService opens and books an order, and ISavePackageService
 * persists packages, their items and their ids. IWmsShipmentApplicationService exposes the feature
 * switches. Most IPackageService mutators return the service itself so calls can be chained;
 * AddContentItemsForPackage returns the package instead, and several others return void or a bare
 * Task.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Database;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Packages.Services
{
    /// <summary>
    /// Prepares the packages of one order for shipping: keeps them, their contents and weights, and
    /// raises the packing events.
    /// </summary>
    public interface IPackageService
    {
        void RemovePackagingFromPackage(IPackageContainer package);

        /// <summary>
        /// Returns the package container, not the service, so it cannot be chained like
        /// AddContentItems.
        /// </summary>
        IPackageContainer AddContentItemsForPackage(IPackageContainer packageContainer, IList<IPackageContentItem> packageContentItems);

        Task CreateAndAddPackageAsync(IShippingConditions shippingConditions);

        Task<IPackageService> SetShippingConditionsAsync(IPackageContainer package, IShippingConditions shippingConditions);

        /// <summary>
        /// Takes no package argument, unlike AddContentItemsForPackage, so the caller does not pass
        /// the package that receives the lines.
        /// </summary>
        IPackageService AddContentItems(IEnumerable<IPackageContentItem> packageContentItems);

        IPackageService RemoveContentItems(IEnumerable<IPackageContentItem> packageContentItems);

        /// <summary>
        /// Identifies the line by contentItemId and ContentType together and removes the given
        /// quantity from it.
        /// </summary>
        IPackageService RemoveContentItemFromCurrentPackage(int contentItemId, ContentType type, decimal quantity);

        IPackageService AddBomDefinitions(IList<IBomDefinition> bomDefinitions);

        Task AddCylatroShippingConfigAsync(IShippingConditions shippingConditions);

        Task<IPackageService> AddDefaultPackagingAsync(IPackageContainer packageContainer);

        Task AddPackageAsync(IPackageContainer packageToAdd);

        Task RemovePackageAsync(int packageContainerId);

        void RemoveAllPackages();

        IPackageContainer GetCurrentPackage();

        IReadOnlyList<IPackageContainer> GetPackages();

        void CalculatePackageWeight(IPackageContainer package);

        void CalculateAllPackageWeight();

        /// <summary>
        /// Reports the outcome as a bool, so callers must check the result.
        /// </summary>
        bool SetPackageIdForActivePackage(string customPackageId);

        Task<string> GetPackageIdFromNumberRangeAsync();

        List<int> GetPackageIds();

        /// <summary>
        /// Returns the service for chaining, whereas SetPackageWeight returns nothing.
        /// </summary>
        IPackageService CalculateWeightDifference(decimal customWeight, IPackageContainer package);

        void SetPackageWeight(IPackageContainer package, decimal weight);
    }

    public interface IRepackService
    {
        /// <summary>
        /// Moves only the listed positions and quantities, unlike RepackAllItems, which moves every
        /// line.
        /// </summary>
        void Repack(IPackageContainer sourcePackage, IPackageContainer targetPackage, IReadOnlyCollection<IRepackContentItem> repackContentItems);

        /// <summary>Moves every content line of the source, at its full quantity, to the target.</summary>
        void RepackAllItems(IPackageContainer sourcePackage, IPackageContainer targetPackage);

        /// <summary>The moves into and out of one package, newest first.</summary>
        IReadOnlyCollection<IRepackContentItem> GetContentItemChangelogForPackage(int packageId);

        IReadOnlyCollection<IPackageItemsChangeLog> GetContentItemChangelog();
    }

    public interface IPackingSessionService
    {
        void StartOrder(int pickListId, int orderId);

        /// <summary>
        /// Takes the same orderId that StartOrder received, plus the booking details and the final
        /// package list.
        /// </summary>
        void CompleteOrderBooking(int orderId, int deliveryNoteId, bool isPartialDelivery, int shippingMethodId, IReadOnlyList<IPackageContainer> packages);
    }

    public interface ISavePackageService
    {
        /// <summary>
        /// The parameter is named package but holds a collection of packages.
        /// </summary>
        Task SavePackagesAsync(IReadOnlyCollection<IPackageContainer> package, CancellationToken cancellationToken);

        IReadOnlyCollection<IPackageIdent> GetLastSavedPackageIdents();

        /// <summary>
        /// The connection is optional here, while
        /// ISavePackageContentRepository.SaveContentOfPackagesItemsAsync requires one.
        /// </summary>
        Task SavePackageItemsAsync(IReadOnlyCollection<IPackageContainer> packages, IDatabaseConnection? databaseConnection = null);

        Task SavePackageIdAsync(IPackageIdent packageId);

        Task<int> SavePackageIdsAsync(IReadOnlyCollection<IPackageContainer> packages);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Packages.UseCases
{
    public interface IPackageWeightUseCases
    {
        /// <summary>The final weight a package of these items would have with the shipping method.</summary>
        Task<decimal> GetWeightAsync(VersandartKey packageVersandArt, string packageVersandartName, bool isShippingPreparationVerwiegenAllowed,
            List<IPackageItemData> itemList, CancellationToken cancellationtoken);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment
{
    /// <summary>The shipment feature switches: feature flags, licences, SSCC configuration and per-order state.</summary>
    public interface IWmsShipmentApplicationService
    {
        bool IsFreightShipmentConfigValid { get; }

        bool IsTrackPackageContentEnabled { get; }

        void Initialize();

        void SetShippingPreparation(bool isShipmentPreparationEnabled);

        bool AllowSavePackageId();

        bool IsShippingPreparationActive();

        bool IsShippingLineActive();

        bool IsShipmentCompletionActive();

        void SetTrackPackageContentItem(bool isTrackPackageContentEnabled);

        void SetAuftragKey(VerkaufAuftragKey auftragsKey);

        VerkaufAuftragKey GetAuftragKey();

        void SetWarehouseKey(WarenlagerKey warenlagerKey);

        WarenlagerKey GetWarehouseKey();

        /// <summary>
        /// A list of shipping method id and flag pairs, read back one id at a time through
        /// IsFreightShipmentActiveForShippingMethod.
        /// </summary>
        void SetFreightShipmentForShippingMethod(IList<KeyValuePair<int, bool>> shippingMethodIds);

        bool IsFreightShipmentActiveForShippingMethod(int shippingMethodId);

        bool ShowRepackButton();

        bool AllowFreightShipment();

        bool IsFreightShipmentLicenseValid();

        bool AllowRepack();

        bool ShowSavePackageContent();

        bool AllowSavePackageContent();

        bool IsSavePackageServiceAvailable();
    }
}
