/*
 * Tests run the warehouse domain through ModuleHost. Commands go through host.Commands.SendAsync,
 * the in-memory store is seeded and read through host.Data, and services come from host.Provider.
 * The tests check that a zone code already used in a warehouse is refused without adding a zone,
 * and that SSCC numbers are built from the warehouse's configuration with successive serials and a
 * check digit. They also check how the weight calculation service derives calculated and final
 * weights after chained SetConfig, SetPackageContents and optional SetBomDescription calls,
 * followed by Invoke.
 */
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.WMS.Domain.Contracts.Exceptions.WarehouseZone;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Commands;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Services;
using CYLATRO.WMS.Domain.Contracts.WarehouseZone.Commands;
using CYLATRO.WMS.Domain.Data.InMemory;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
using CYLATRO.WMS.Domain.Shipment.WeightCalculation;
using Microsoft.Extensions.DependencyInjection;

namespace CYLATRO.WMS.Domain.Tests;

public class ZoneSsccWeightTests
{
    [Fact]
    public async Task ZoneCodeInUseInTheWarehouseIsRefused()
    {
        var host = new ModuleHost();
        var create = new CreateWarehouseZoneCommand { WarehouseId = new WarenlagerKey(ModuleHost.WarehouseId), Code = "KOMM", ZoneType = 1 };
        WarenLagerBereichKey zoneId = await host.Commands.SendAsync(create);

        // Sending the identical command again reuses the code that the first send already took.
        var error = await Assert.ThrowsAsync<WarehouseZoneException>(() => host.Commands.SendAsync(create));

        Assert.Equal("WAREHOUSE_ZONE_CODE_DUPLICATE", error.ErrorCode);
        // The refused command leaves the store unchanged: it still holds only the first zone,
        // under the returned key.
        var zone = Assert.Single(host.Data.Zones);
        Assert.Equal(zoneId.kWarenLagerBereich, zone.ZoneId.kWarenLagerBereich);
    }

    [Fact]
    public async Task SsccNumbersCarryTheirCheckDigit()
    {
        var host = new ModuleHost();
        // Seeds the warehouse's SSCC configuration, which supplies the extension digit and the
        // base number.
        host.Data.SetSsccNumberConfiguration(1, ModuleHost.WarehouseId, new SsccNumberConfiguration { IsValid = true, ExtensionDigit = 3, GlnBaseNumber = "4012345" });
        var command = new CreateSsccNumberCommand { WarenlagerKey = new WarenlagerKey(ModuleHost.WarehouseId) };

        string first = await host.Commands.SendAsync(command);
        string second = await host.Commands.SendAsync(command);

        // extension digit, base number, serial reference from the number range padded to 17 digits,
        // then the mod-10 check digit (weights 3,1,3,... from the right).
        Assert.Equal("340123450000000017", first);
        // For the first number, weighting 34012345000000001 from the right gives 3+5+12+3+6+1+4+9
        // = 43, so the check digit is 7; serial 2 adds 3 to make 46, so the check digit is 4.
        Assert.Equal("340123450000000024", second);
    }

    [Fact]
    public void SmallPackageWeighsItsContentsPlusAdditionalWeight()
    {
        var host = new ModuleHost();
        var service = host.Provider.GetRequiredService<IWeightCalculationService>();

        var result = service
            .SetConfig(new CalculatorConfig { WeightObligation = WeightObligation.Recorded, AdditionalWeight = 0.2m })
            .SetPackageContents(new[]
            {
                new PackageContentItem { PosId = 1, ContentType = ContentType.Normal, ShippingWeight = 0.5m, Quantity = 2 },
                // no shipping weight: the fallback weight counts
                new PackageContentItem { PosId = 2, ContentType = ContentType.Normal, FallbackWeight = 0.3m, Quantity = 1 }
            })
            .Invoke();

        // 0.5 × 2 + 0.3 × 1 + 0.2 additional weight = 1.5.
        Assert.Equal(1.5m, result.CalculatedWeight);
        Assert.Equal(1.5m, result.FinalWeight);
    }

    [Fact]
    public void IncompleteSetKeepsItsContentsWeight()
    {
        var host = new ModuleHost();
        var service = host.Provider.GetRequiredService<IWeightCalculationService>();
        // Set 10 weighs 5 in total and needs 2 of child 1 and 1 of child 2.
        var set = new BomDefinition
        {
            BomParentIdentifier = 10,
            BomTotalWeight = 5m,
            BomChildIdQuantities = { new(1, 2m), new(2, 1m) }
        };

        // child 1 is half there (1 of 2), child 2 four times over: no complete set
        var result = service
            .SetConfig(new CalculatorConfig { WeightObligation = WeightObligation.Recorded })
            .SetPackageContents(new[]
            {
                new PackageContentItem { PosId = 1, ContentType = ContentType.Quantity, BomParentId = 10, ShippingWeight = 0.5m, Quantity = 1 },
                new PackageContentItem { PosId = 2, ContentType = ContentType.Quantity, BomParentId = 10, ShippingWeight = 1m, Quantity = 4 }
            })
            .SetBomDescription(new IBomDefinition[] { set })
            .Invoke();

        // The set's total of 5 is not used, so the items count on their own: 0.5 × 1 + 1 × 4 =
        // 4.5.
        Assert.Equal(4.5m, result.FinalWeight);
    }

    [Fact]
    public void AlwaysOverrideGivesTheCustomWeight()
    {
        var service = new ModuleHost().Provider.GetRequiredService<IWeightCalculationService>();

        var result = service
            .SetConfig(new CalculatorConfig { WeightObligation = WeightObligation.AlwaysOverride, CustomWeight = 2.5m })
            .SetPackageContents(new[] { new PackageContentItem { PosId = 1, ContentType = ContentType.Normal, ShippingWeight = 0.5m, Quantity = 2 } })
            .Invoke();

        // The contents would weigh 0.5 × 2 = 1.0; AlwaysOverride replaces that with CustomWeight.
        Assert.Equal(2.5m, result.FinalWeight);
    }
}
