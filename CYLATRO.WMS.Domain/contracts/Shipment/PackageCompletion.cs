/*
 * Defines the contracts for completing a package: query and command classes that say what to read
 * or write, the data shapes that come back, and a service. The service's read methods have the
 * same signatures as IReadPackageCompletionRepository's, and its write methods take the same
 * arguments as IWritePackageCompletionRepository's. Two names differ between them:
 * GetPackageIdsAsync against GetPackageIdsFromQueryAsync, and UpdatePackageCompletionDataAsync
 * against UpdateShippingMethodAndWeightAsync. Keys on the commands and queries start as new key
 * instances and their strings as empty, so an unset member arrives as a default value, not null.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands;
using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion
{
    /// <summary>Order and shipping data shown when a package is completed.</summary>
    public interface IAdditionalPackageData
    {
        bool IsTeillieferung { get; }

        /// <summary>
        /// A raw byte, whereas IShippingMethod.WeightObligation is of the WeightObligation enum
        /// type, so comparing the two needs a cast.
        /// </summary>
        byte WeightObligation { get; }

        byte ShippingExportType { get; }

        LieferscheinKey LieferscheinKey { get; }

        PicklisteKey PicklisteKey { get; }

        UmlagerungKey UmlagerungKey { get; }

        ShippingServiceProviderKey ShippingServiceProviderKey { get; }

        bool IsAmazonPrime { get; }

        bool IsCylatroShipping { get; }

        string TrackingId { get; }

        /// <summary>
        /// Held as a byte, not as the TrackingIdEingabePflicht enum of the same name (Nein = 0, Ja
        /// = 1), so using the enum's named values needs a cast.
        /// </summary>
        byte TrackingIdEingabePflicht { get; }

        byte nTrackingIDVon { get; }

        byte nTrackingIDBis { get; }

        string cTrackingIDRegex { get; }

        string OrderComment { get; }

        string OrderNote { get; }
    }

    /// <summary>A stored package with its order, shipping method and weight.</summary>
    public interface IPackageCompletionData
    {
        /// <summary>
        /// An int, separate from the string PackageId and PackageCustomId further down;
        /// PackageIdQuery carries only a string, so it cannot hold this value.
        /// </summary>
        int PackageIdData { get; }

        /// <summary>
        /// Same int form as the state that UpdatePackageStateAsync and
        /// UpdatePackageStateCommand.State take.
        /// </summary>
        int PackageState { get; }

        int AuftragKey { get; }

        int Benutzer { get; }

        DateTime Erstellt { get; }

        int VersandArt { get; }

        decimal Weight { get; }

        string PackageId { get; }

        string PackageCustomId { get; }

        string AuftragsNr { get; }

        string VersandartName { get; }

        string UserName { get; }

        VersandKey ShipmentKey { get; }
    }

    public interface IShippingMethod
    {
        string Name { get; }

        WeightObligation WeightObligation { get; }

        VersandartKey ShippingMethodKey { get; }
    }

    /// <summary>An item line of a package or delivery note, with its weights.</summary>
    public interface IPackageItemData
    {
        VersandKey ShipmentKey { get; }

        ArtikelKey ItemKey { get; }

        string ItemNumber { get; }

        string ItemName { get; }

        decimal Quantity { get; }

        decimal Weight { get; }

        decimal FallbackWeight { get; }
    }

    public interface ICountry
    {
        string Iso { get; }

        string Name { get; }
    }

    public interface IPackageCompletionService
    {
        /// <summary>
        /// ShippingMethodQuery has no members, so the call carries no filter.
        /// </summary>
        Task<IReadOnlyCollection<IShippingMethod>> GetShippingMethodsAsync(ShippingMethodQuery query, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same PackageItemsQuery as GetItemsFromDeliveryNoteAsync, so one query object
        /// can be passed to both.
        /// </summary>
        Task<IReadOnlyCollection<IPackageItemData>> GetItemsForPackageAsync(PackageItemsQuery query, CancellationToken cancellationToken);

        Task<IAdditionalPackageData> GetAdditionalPackageDataAsync(AdditionalPackageDataQuery query, CancellationToken cancellationToken);

        /// <summary>
        /// The command's PackageKey and ShippingMethodKey start as new key instances and Weight as
        /// 0, so a field left unset is sent with those defaults.
        /// </summary>
        Task UpdatePackageCompletionDataAsync(UpdatePackageCompletionDataCommand andWeightCommand, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the package key and state directly, not an UpdatePackageStateCommand, which holds
        /// the same two values.
        /// </summary>
        Task UpdatePackageStateAsync(VersandKey versandKey, int commandState, CancellationToken cancellationToken);

        /// <summary>
        /// The command's TrackingId starts empty and DeliveryDate null, so both are sent that way
        /// when not set.
        /// </summary>
        Task UpdatePackageAsync(UpdatePackageCommand command, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<IPackageItemData>> GetItemsFromDeliveryNoteAsync(PackageItemsQuery query, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a collection for one PackageId string, so a lookup can yield no entries or
        /// several.
        /// </summary>
        Task<IReadOnlyCollection<IPackageCompletionData>> GetPackageIdsAsync(PackageIdQuery query, CancellationToken cancellationToken);

        /// <summary>
        /// CountryQuery has no members, so no query value can narrow the result.
        /// </summary>
        Task<IReadOnlyCollection<ICountry>> GetCountriesAsync(CountryQuery query, CancellationToken cancellationToken);
    }

    public interface IReadPackageCompletionRepository
    {
        Task<IReadOnlyCollection<IShippingMethod>> GetShippingMethodsAsync(ShippingMethodQuery query, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<IPackageItemData>> GetItemsForPackageAsync(PackageItemsQuery query, CancellationToken cancellationToken);

        Task<IAdditionalPackageData> GetAdditionalPackageDataAsync(AdditionalPackageDataQuery query, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<IPackageItemData>> GetItemsFromDeliveryNoteAsync(PackageItemsQuery query, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<IPackageCompletionData>> GetPackageIdsFromQueryAsync(PackageIdQuery query, CancellationToken cancellationToken);

        Task<IReadOnlyCollection<ICountry>> GetCountriesAsync(CountryQuery query, CancellationToken cancellationToken);
    }

    public interface IWritePackageCompletionRepository
    {
        /// <summary>
        /// Takes the same command type as
        /// IPackageCompletionService.UpdatePackageCompletionDataAsync, under a different method
        /// name.
        /// </summary>
        Task UpdateShippingMethodAndWeightAsync(UpdatePackageCompletionDataCommand command, CancellationToken cancellationToken);

        Task UpdatePackageStateAsync(VersandKey versandKey, int state, CancellationToken cancellationToken);

        Task UpdatePackageAsync(UpdatePackageCommand command, CancellationToken cancellationToken);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Commands
{
    using CYLATRO.Framework.CQRS.Commands.Abstractions;

    /// <summary>Stores a package's tracking id and delivery date.</summary>
    public sealed class UpdatePackageCommand : ICommand
    {
        public VersandKey PackageKey { get; set; } = new VersandKey();

        public string TrackingId { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, and stays null unless a date is set.
        /// </summary>
        public DateTime? DeliveryDate { get; set; }
    }

    /// <summary>Stores a package's shipping method and weight.</summary>
    public sealed class UpdatePackageCompletionDataCommand : ICommand
    {
        public VersandKey PackageKey { get; set; } = new VersandKey();

        public VersandartKey ShippingMethodKey { get; set; } = new VersandartKey();

        public decimal Weight { get; set; }
    }

    public sealed class UpdatePackageStateCommand : ICommand
    {
        public VersandKey PackageKey { get; set; } = new VersandKey();

        public int State { get; set; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion.Queries
{
    using CYLATRO.Framework.CQRS.Queries.Abstractions;
    using CYLATRO.WMS.Domain.Contracts.Shipment.PackageCompletion;

    public sealed class AdditionalPackageDataQuery : IQuery<IAdditionalPackageData>
    {
        /// <summary>
        /// Init-only, so the key is fixed once the query object is created.
        /// </summary>
        public VersandKey ShipmentKey { get; init; } = new VersandKey();
    }

    public sealed class CountryQuery : IQuery<IReadOnlyCollection<ICountry>>
    {
    }

    /// <summary>The items of a shipment; when it has none, those of its delivery note.</summary>
    public sealed class PackageItemsQuery : IQuery<IReadOnlyCollection<IPackageItemData>>
    {
        public VersandKey ShipmentKey { get; init; } = new VersandKey();
    }

    public sealed class PackageIdQuery : IQuery<IReadOnlyCollection<IPackageCompletionData>>
    {
        /// <summary>
        /// Init-only, and empty unless it is set when the object is created.
        /// </summary>
        public string PackageId { get; init; } = string.Empty;
    }

    public sealed class ShippingMethodQuery : IQuery<IReadOnlyCollection<IShippingMethod>>
    {
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.OrderShipmentState
{
    using CYLATRO.Data.Contracts.TransferObjects.Verkauf;
    using CYLATRO.Framework.CQRS.Queries.Abstractions;

    public interface IOrderShipmentStateRepository
    {
        Task<KomplettAusgeliefertStatus> GetOrderShipmentStateAsync(VerkaufAuftragKey auftragKey, CancellationToken cancellationToken);
    }

    /// <summary>How far an order is shipped.</summary>
    public sealed class OrderShipmentStateQuery : IQuery<KomplettAusgeliefertStatus>
    {
        public VerkaufAuftragKey AuftragKey { get; init; } = new VerkaufAuftragKey();
    }
}
