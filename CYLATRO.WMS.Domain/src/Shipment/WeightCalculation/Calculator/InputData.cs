/*
 * Bundles the config, package contents, bill-of-materials definitions and parent factors that the
 * weight operations read. Each argument goes through ArgumentNotNull before being stored.
 */
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator;

internal class InputData : IInputData
{
    internal InputData(
        ICalculatorConfig calculatorConfig,
        IList<IPackageContentItem> packageContent,
        IList<IBomDefinition> bomDefinitions,
        IList<IBomParentFactor> bomParentFactorList)
    {
        calculatorConfig.ArgumentNotNull(nameof(calculatorConfig));
        packageContent.ArgumentNotNull(nameof(packageContent));
        bomDefinitions.ArgumentNotNull(nameof(bomDefinitions));
        bomParentFactorList.ArgumentNotNull(nameof(bomParentFactorList));
        this.Config = calculatorConfig;
        // The lists are stored as given, not copied, so WeightCalculationService's own lists are
        // what the operations see.
        this.PackageContent = packageContent;
        this.BomDefinitions = bomDefinitions;
        this.BomParentFactors = bomParentFactorList;
    }

    public IList<IBomParentFactor> BomParentFactors { get; }

    public IList<IBomDefinition> BomDefinitions { get; }

    public ICalculatorConfig Config { get; }

    /// <summary>
    /// Unlike the other properties, PackageContent can be replaced after construction from within
    /// this assembly.
    /// </summary>
    public IList<IPackageContentItem> PackageContent { get; internal set; }
}
