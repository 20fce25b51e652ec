/*
 * Collects config, package contents and bill-of-materials definitions through chained setters,
 * then computes a package weight in Invoke. Invoke derives a matching factor for each bill
 * referenced by the contents and runs the registered operations over one InputData. Last, it
 * overrides FinalWeight according to the weight obligation. The service owns its lists: setters
 * clear and refill them rather than replacing them.
 */
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Services;
using CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator;
using CYLATRO.WMS.Domain.Shipment.WeightCalculation.Calculator.Operations;

namespace CYLATRO.WMS.Domain.Shipment.WeightCalculation;

public class WeightCalculationService : IWeightCalculationService
{
    private readonly IList<IPackageContentItem> _packageContents;

    private readonly IList<IBomDefinition> _bomDescriptions;

    private readonly IList<IBomParentFactor> _bomParentFactors;

    /// <summary>
    /// A default config lets Invoke run before SetConfig is called.
    /// </summary>
    private ICalculatorConfig _calculatorConfig = new CalculatorConfig();

    private CalculatorPipeline<InputData, WeightResult> _pipeline;

    public WeightCalculationService()
    {
        this._packageContents = new List<IPackageContentItem>();
        this._bomDescriptions = new List<IBomDefinition>();
        this._bomParentFactors = new List<IBomParentFactor>();

        this.CreatePipeline();
    }

    /// <summary>
    /// The operations are registered in this order: fixed value, VerwiegepflichtOperation,
    /// additional weight, sum-up.
    /// </summary>
    private void CreatePipeline()
    {
        this._pipeline = new CalculatorPipeline<InputData, WeightResult>();
        this._pipeline
            .Register(new FixedShippingValueOperation())
            .Register(new VerwiegepflichtOperation())
            .Register(new AdditionalWeightOperation())
            .Register(new SumupPackageContentsOperation());
    }

    /// <summary>
    /// Keeps items with PosId above 0 and ContentType Quantity and groups them by BomParentId. Each
    /// group's factor is computed against the definition with the same identifier. First throws
    /// InvalidOperationException when no definition matches a group key.
    /// </summary>
    private void ComputeCompleteBoms()
    {
        var lastBomInfo = this._packageContents
            .Where(x => x.PosId > 0 && x.ContentType == ContentType.Quantity)
            .GroupBy(x => x.BomParentId)
            .ToList();
        foreach (var bomItemGroup in lastBomInfo)
        {
            var calculated = BomCompleteCalculator.CalculateMatchingFactor(
                this._bomDescriptions.First(x => x.BomParentIdentifier == bomItemGroup.Key).BomChildIdQuantities,
                bomItemGroup.ToList());
            var bomParentFactor = new BomParentFactor
            {
                BomParentIdentifier = bomItemGroup.Key,
                Factor = calculated,
            };
            // Factors are appended, not replaced; the list is emptied only in SetBomDescription.
            this._bomParentFactors.Add(bomParentFactor);
        }
    }

    public IWeightCalculationService SetConfig(ICalculatorConfig config)
    {
        this._calculatorConfig = config;
        return this;
    }

    public IWeightCalculationService SetPackageContents(IReadOnlyList<IPackageContentItem> packageContents)
    {
        this._packageContents.Clear();
        this._packageContents.AddRange(packageContents);
        return this;
    }

    public IWeightCalculationService SetBomDescription(IList<IBomDefinition> bomDescriptions)
    {
        // Factors derive from the definitions, so they are cleared together with them.
        this._bomParentFactors.Clear();
        this._bomDescriptions.Clear();
        this._bomDescriptions.AddRange(bomDescriptions);
        return this;
    }

    public IWeightResult Invoke()
    {
        IWeightResult result;
        // With no contents and no additional weight the pipeline is skipped. The obligation is
        // still applied, so PreDefined, Overwritten and AlwaysOverride still yield CustomWeight.
        if (this._packageContents.Count == 0 && this._calculatorConfig.AdditionalWeight == 0)
        {
            result = new WeightResult();
        }
        else
        {
            // Factors are computed only when definitions exist, because each group needs a
            // matching definition.
            if (this._bomDescriptions.Count > 0)
            {
                this.ComputeCompleteBoms();
            }

            result = this._pipeline.Invoke(new InputData(
                this._calculatorConfig,
                this._packageContents,
                this._bomDescriptions,
                this._bomParentFactors));
        }

        // The weight obligation is applied last. PreDefined, Overwritten and AlwaysOverride replace
        // the weight with CustomWeight, and Undefined or an unknown value gives 0.
        result.FinalWeight = this.ResolveRecordedWeight(result.FinalWeight);
        return result;
    }

    /// <summary>
    /// Recorded and Fixed keep the pipeline's weight unchanged; for example, 2.5 stays 2.5.
    /// </summary>
    private decimal ResolveRecordedWeight(decimal finalWeight)
    {
        return this._calculatorConfig.WeightObligation switch
        {
            WeightObligation.Recorded => finalWeight,
            WeightObligation.Fixed => finalWeight,
            WeightObligation.PreDefined => this._calculatorConfig.CustomWeight,
            WeightObligation.Overwritten => this._calculatorConfig.CustomWeight,
            WeightObligation.AlwaysOverride => this._calculatorConfig.CustomWeight,
            WeightObligation.Undefined => 0m,
            _ => 0m,
        };
    }
}
