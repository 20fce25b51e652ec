using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;

namespace CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain
{
    /// <summary>What a package line is: goods, BOM quantity, packaging, packaging material or a placeholder.</summary>
    public enum ContentType
    {
        Normal = 0,
        Quantity = 1,
        Packaging = 2,
        PackagingMaterial = 3,
        Placeholder = 4
    }

    /// <summary>How a shipping method's weight is obtained.</summary>
    public enum WeightObligation
    {
        None = 0,
        Recorded = 1,
        Fixed = 2,
        PreDefined = 3,
        Overwritten = 4,
        AlwaysOverride = 5,
        Undefined = 6
    }

    /// <summary>How the carrier label weight is worked out.</summary>
    public enum CylatroShippingLabelsWeightCalculationMode
    {
        ContentWeight = 0,
        FixedGross = 1,
        Round = 2,
        CalculationNotSupported = 3
    }

    /// <summary>The weight summed from the contents, and the weight that ends up reported.</summary>
    public interface IWeightResult
    {
        decimal CalculatedWeight { get; set; }

        decimal FinalWeight { get; set; }
    }

    public interface ICalculatorConfig
    {
        decimal AdditionalWeight { get; }

        WeightObligation WeightObligation { get; }

        decimal FixedShippingValue { get; }

        decimal MinShippingValue { get; }

        decimal CustomWeight { get; }

        decimal CorrectionWeight { get; }

        bool HasFixedShippingValue { get; }

        bool HasMinShippingValue { get; }

        CylatroShippingLabelsWeightCalculationMode CylatroShippingLabelsWeightCalculationMode { get; }
    }

    /// <summary>Everything a weight operation reads.</summary>
    public interface IInputData
    {
        ICalculatorConfig Config { get; }

        IList<IPackageContentItem> PackageContent { get; }

        IList<IBomDefinition> BomDefinitions { get; }

        IList<IBomParentFactor> BomParentFactors { get; }
    }

    /// <summary>How many complete sets of one bill of material the package holds.</summary>
    public interface IBomParentFactor
    {
        int BomParentIdentifier { get; }

        decimal Factor { get; }
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Services
{
    using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

    /// <summary>Works out a package's weight; the setters return the service for chaining.</summary>
    public interface IWeightCalculationService
    {
        IWeightCalculationService SetConfig(ICalculatorConfig config);

        IWeightCalculationService SetPackageContents(IReadOnlyList<IPackageContentItem> packageContents);

        IWeightCalculationService SetBomDescription(IList<IBomDefinition> bomDescriptions);

        IWeightResult Invoke();
    }
}
