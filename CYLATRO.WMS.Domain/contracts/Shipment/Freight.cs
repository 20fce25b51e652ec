using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Database;

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Freight
{
    /// <summary>The identifiers of a package: its number-range id, a custom id and its shipment.</summary>
    public interface IPackageIdent
    {
        int PackageIdDataKey { get; set; }

        VerkaufAuftragKey AuftragKey { get; set; }

        string PackageId { get; set; }

        string CustomPackageId { get; set; }

        /// <summary>Null while the package has no shipment.</summary>
        int? VersandKey { get; set; }

        int PackageState { get; set; }

        string? RequestTrackingId { get; set; }

        DateTime? DeliveryDate { get; set; }
    }

    /// <summary>Freight data of a package: SSCC and dimensions.</summary>
    public interface IPackageSscc
    {
        int PackageFreightShipmentDataId { get; set; }

        int? VersandKey { get; set; }

        decimal Length { get; set; }

        decimal Width { get; set; }

        decimal Height { get; set; }

        string Sscc { get; set; }

        bool IsPrinted { get; set; }
    }

    public interface IItemDimension
    {
        decimal Length { get; set; }

        decimal Width { get; set; }

        decimal Height { get; set; }
    }

    /// <summary>The parts of an SSCC before padding and check digit.</summary>
    public interface ISerialShippingContainerCode
    {
        /// <summary>The extension digit, 0 to 9.</summary>
        int ReservationNumber { get; set; }

        string BaseNumber { get; set; }

        string SerialReference { get; set; }
    }

    /// <summary>The SSCC settings of a company and warehouse.</summary>
    public interface ISsccNumberConfiguration
    {
        bool IsValid { get; }

        int ExtensionDigit { get; }

        string GlnBaseNumber { get; }
    }

    public interface IPackageIdRepository
    {
        /// <summary>The idents saved by the last SavePackageIdsAsync, with their ids.</summary>
        IReadOnlyCollection<IPackageIdent> SavedPackageIdentWithId { get; }

        /// <summary>Takes the next package id from the number range.</summary>
        Task<string> GetPackageIdAsync(IDatabaseConnection databaseConnection, CancellationToken cancellationToken);

        IReadOnlyCollection<IPackageIdent> LoadPackageId(string packageId, IDatabaseConnection databaseConnection);

        IReadOnlyCollection<IPackageIdent> LoadPackageId(VersandKey versandKey, IDatabaseConnection databaseConnection);

        Task SavePackageIdAsync(IPackageIdent packageIdent, IDatabaseConnection databaseConnection);

        /// <summary>Returns the number of saved rows.</summary>
        Task<int> SavePackageIdsAsync(List<CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos.PackageIdentDto> packageIdents, IDatabaseConnection databaseConnection);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Repositories
{
    using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;

    public interface ILoadSsccNumberRepository
    {
        Task<ISsccNumberConfiguration> LoadSsccNumberConfigurationAsync(FirmaKey firmaKey, WarenlagerKey warenlagerKey);
    }

    public interface IPackageDimensionRepository
    {
        /// <summary>Saves the packages' dimensions and returns them as stored.</summary>
        Task<IReadOnlyCollection<IPackageSscc>> SavePackageDimensionAsync(IReadOnlyCollection<IPackageSscc> packages, CancellationToken cancellationToken);

        Task DeletePackageDimensionAsync(IPackageSscc package);

        IItemDimension GetItemDimension(ArtikelKey artikelKey);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services
{
    using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;

    public interface ILoadSsccNumberConfigurationService
    {
        Task<ISsccNumberConfiguration> LoadSsccNumberConfigurationAsync(FirmaKey firmaKey, WarenlagerKey warenlagerKey);
    }

    public interface IPackageDimensionService
    {
        Task<IReadOnlyCollection<IPackageSscc>> SavePackageDimensionAsync(IPackageSscc packageSsccModel, CancellationToken cancellationToken);

        Task DeletePackageDimensionAsync(IPackageSscc packagePackageSsccEntity);

        IItemDimension GetItemDimension(ArtikelKey artikelKey);
    }

    /// <summary>The mod-10 check digit of an SSCC.</summary>
    public interface ISsccCheckDigitCalculator
    {
        int CalculateCheckDigit(string ssccNumber);

        bool ValidateCheckDigit(string fullSsccNumber);
    }

    public interface ISsccNumberBuilder
    {
        string CreateSsccNumberWithoutChecksum(ISerialShippingContainerCode sscc);

        string BuildFullSsccNumber(string ssccNumber17Digits, int checkDigit);

        string PadSerialReference(string serialReference, int remainingLength);
    }

    public interface ISsccNumberModel
    {
        bool ValidateCheckDigit(string fullSsccNumber);

        string GenerateFullSsccNumber(ISerialShippingContainerCode sscc);
    }

    /// <summary>Issues SSCC numbers; Initialize sets the extension digit and base number once.</summary>
    public interface ISsccNumberService
    {
        void Initialize(int extensionDigit, string baseNumber);

        string GetNewSsccNumber();

        Task<string> GetNewSsccNumberAsync(CancellationToken cancellationToken = default);
    }
}

namespace CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Commands
{
    using CYLATRO.Framework.CQRS.Commands.Abstractions;

    /// <summary>Issues one SSCC for the warehouse; the result is the 18-digit number.</summary>
    public sealed class CreateSsccNumberCommand : ICommand<string>
    {
        public WarenlagerKey WarenlagerKey { get; set; } = new WarenlagerKey();
    }
}
