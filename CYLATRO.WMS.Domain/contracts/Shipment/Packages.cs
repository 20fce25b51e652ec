using CYLATRO.Data.Contracts;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Database;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Packages
{
    /// <summary>One line of a package: goods or packaging, with its weights and quantity.</summary>
    public interface IPackageContentItem : IDeepCloneable<IPackageContentItem>
    {
        ArtikelKey ItemId { get; }

        string ItemNumber { get; }

        string Name { get; }

        /// <summary>The order position; -1 for none, 0 for placeholder packaging.</summary>
        int PosId { get; }

        decimal ShippingWeight { get; }

        decimal FallbackWeight { get; }

        ContentType ContentType { get; }

        decimal Quantity { get; set; }

        int BomParentId { get; }

        DateTime LastUpdated { get; set; }

        /// <summary>Shipping weight, or the fallback weight when it is not positive, times the quantity.</summary>
        decimal CalculatedShippingWeightWithFallback { get; }
    }

    /// <summary>A bill of material: its parent, the quantity of each child position and the weight of one set.</summary>
    public interface IBomDefinition
    {
        int BomParentIdentifier { get; }

        int BomParentQuantity { get; }

        decimal BomTotalWeight { get; }

        IList<KeyValuePair<int, decimal>> BomChildIdQuantities { get; }
    }

    /// <summary>Carrier weight settings of a shipping method.</summary>
    public interface ICylatroShippingConditions
    {
        decimal FixedShippingWeight { get; set; }

        decimal MinShippingWeight { get; set; }

        bool AutoCalcShippingWeight { get; set; }
    }

    /// <summary>The rules of the shipping method a package is sent with.</summary>
    public interface IShippingConditions
    {
        int kVersandArt { get; set; }

        int kAuftrag { get; set; }

        int kKartonPlatz { get; set; }

        ICylatroShippingConditions? CylatroShippingConditions { get; set; }

        WeightObligation WeightObligation { get; set; }

        decimal AdditionalWeight { get; set; }

        string VersandartName { get; set; }

        bool IsCylatroShipping { get; }
    }

    /// <summary>One package: its lines, weights, identifiers and shipping conditions.</summary>
    public interface IPackageContainer
    {
        IPackageIdent PackageIdentModel { get; }

        IPackageSscc PackageSsccModel { get; }

        int PackageContainerId { get; set; }

        decimal CalculatedWeight { get; set; }

        decimal FinalWeight { get; set; }

        bool IsActive { get; set; }

        decimal CorrectionWeight { get; set; }

        VersandKey VersandKey { get; set; }

        decimal CustomWeight { get; set; }

        IReadOnlyList<IPackageContentItem> Items { get; }

        IPackageContainer RemoveAllPackaging();

        IEnumerable<IPackageContentItem> GetAllPackaging();

        IEnumerable<IPackageContentItem> GetAllContents();

        IPackageContainer RemoveAllContents();

        IShippingConditions GetShippingConditions();

        IPackageContainer AddContentItems(IEnumerable<IPackageContentItem> packageContentItems);

        IPackageContainer RemoveContentItems(IEnumerable<IPackageContentItem> items);

        IPackageContainer RemoveContentItem(int contentItemId, ContentType type, decimal quantity);

        IPackageContainer SetShippingConditions(IShippingConditions shippingConditions);

        bool TryGetContentItem(int orderPosId, ContentType contentType, out IPackageContentItem? item);
    }

    /// <summary>A position and quantity moved between packages.</summary>
    public interface IRepackContentItem
    {
        int PosId { get; }

        decimal Quantity { get; set; }

        ContentType Type { get; }

        string ItemNumber { get; set; }
    }

    /// <summary>One move of content into (positive) or out of (negative) a package.</summary>
    public interface IPackageItemsChangeLog
    {
        int PackageId { get; }

        DateTime Timestamp { get; }

        int SourcePackageId { get; }

        IList<IRepackContentItem> ItemIdQuantity { get; }
    }

    /// <summary>A content line in the shape it is saved in.</summary>
    public interface ISaveableContentItemDto
    {
        decimal Quantity { get; set; }

        VersandKey VersandKey { get; set; }

        ArtikelKey ArtikelKey { get; set; }

        string ArtNr { get; set; }

        string ArtName { get; set; }
    }

    /// <summary>A stored carrier setting of a shipping method (Weight, MinWeight, AutoCalcWeight).</summary>
    public interface ICylatroShippingConfigEntity
    {
        string Key { get; }

        string Value { get; }
    }

    /// <summary>A packaging article a shipping method may use; nStandard above 0 makes it a default.</summary>
    public interface IPackagingEntity
    {
        int kArtikel { get; }

        string ArtNr { get; }

        string Name { get; }

        decimal VersandGewicht { get; }

        int nStandard { get; }
    }

    /// <summary>A carton article in a package.</summary>
    public interface IKartonagenEntity
    {
        int kArtikel { get; }

        string ArtNr { get; }

        decimal Gewicht { get; }
    }

    public interface IConfigRepository
    {
        Task<IList<ICylatroShippingConfigEntity>> LoadCylatroShippingConfigAsync(int kVersandArt, IDatabaseConnection databaseConnection);

        Task<IList<IPackagingEntity>> LoadDefaultPackagingAsync(int kVersandArt, int kAuftrag, int kKartonPlatz);
    }

    public interface ISavePackageContentRepository
    {
        Task SaveContentOfPackagesItemsAsync(IReadOnlyCollection<ISaveableContentItemDto> items, IDatabaseConnection databaseConnection);
    }

    /// <summary>Package ids come from a number range, custom ids from the user.</summary>
    public interface ILoadPackageIdService
    {
        Task<string> GetPackageIdAsync(CancellationToken cancellationToken = default);

        IReadOnlyCollection<IPackageIdent> LoadPackageId(string packageId);

        IReadOnlyCollection<IPackageIdent> LoadPackageId(VersandKey versandKey);
    }
}
