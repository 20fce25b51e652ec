/*
 * Produces new SSCC numbers. It builds a container from the configured extension digit, the base
 * number and the next serial reference taken from the number range service, then checks it with
 * SsccValidator. The SSCC number model turns a valid container into the full 18-digit number.
 * Initialize sets the extension digit and base number once. Without it, the reservation number is
 * 0 and the base number is the nine-zero default. The sync and async paths differ only in how the
 * serial reference is fetched and how validation is awaited.
 */
using FluentValidation;
using CYLATRO.Wawi.Stammdaten.Core.Contracts.NumberRanges.ApplicationServices;
using CYLATRO.Wawi.Stammdaten.Core.Contracts.NumberRanges.Domain.Keys;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;
using CYLATRO.WMS.Domain.Shipment.Freight.Validators;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

public sealed class SsccNumberService
    : ISsccNumberService
{
    private readonly INumberRangeService _numberRangeService;
    private readonly ISsccNumberModel _ssccModel;
    /// <summary>
    /// Created here rather than injected, so every instance applies the same fixed rules.
    /// </summary>
    private readonly SsccValidator _validator;
    private int _extensionDigit;
    private bool _isInitialized;
    /// <summary>
    /// Nine characters, the largest length SsccValidator accepts.
    /// </summary>
    private string _baseNumber = "000000000";

    public SsccNumberService(
        INumberRangeService numberRangeService,
        ISsccNumberModel ssccModel)
    {
        _numberRangeService = numberRangeService;
        _ssccModel = ssccModel;
        _validator = new SsccValidator();
    }

        /// <summary>
        /// Each call draws a new value from the SSCC serial reference number range.
        /// </summary>
        private string LoadNextSerialReference()
    {
        return _numberRangeService.GetNext(DomainObjectTypeKey.SsccSerialReferenceKey);
    }

    private async System.Threading.Tasks.Task<string> LoadNextSerialReferenceAsync(
        CancellationToken cancellationToken = default)
    {
        return await _numberRangeService.GetNextAsync(DomainObjectTypeKey.SsccSerialReferenceKey, cancellationToken: cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Called in both paths only after validation has passed.
    /// </summary>
    private string GenerateValidatedSsccNumber(ISerialShippingContainerCode sscc)
    {
        return _ssccModel.GenerateFullSsccNumber(sscc);
    }

    private ISerialShippingContainerCode CreateSsccContainer()
    {
        return new SerialShippingContainerCode
        {
            ReservationNumber = _extensionDigit,
            BaseNumber = _baseNumber,
            SerialReference = LoadNextSerialReference()
        };
    }

    private async System.Threading.Tasks.Task<ISerialShippingContainerCode> CreateSsccContainerAsync(
        CancellationToken cancellationToken = default)
    {
        return new SerialShippingContainerCode
        {
            ReservationNumber = _extensionDigit,
            BaseNumber = _baseNumber,
            SerialReference = await LoadNextSerialReferenceAsync(cancellationToken).ConfigureAwait(false)
        };
    }

    public void Initialize(int extensionDigit, string baseNumber)
    {
        // Only the first call takes effect, so an instance keeps its first configuration for as
        // long as it lives.
        if (_isInitialized)
        {
            return;
        }

        _isInitialized = true;
        _extensionDigit = extensionDigit;
        _baseNumber = baseNumber;
    }

    public string GetNewSsccNumber()
    {
        var sscc = CreateSsccContainer();
        // A failed rule throws FluentValidation's ValidationException, and no number is built.
        _validator.ValidateAndThrow(sscc);

        return GenerateValidatedSsccNumber(sscc);
    }

    public async System.Threading.Tasks.Task<string> GetNewSsccNumberAsync(
        CancellationToken cancellationToken = default)
    {
        var sscc = await CreateSsccContainerAsync(cancellationToken).ConfigureAwait(false);
        // Same checks as the sync path; the cancellation token also reaches the validator.
        await _validator.ValidateAndThrowAsync(sscc, cancellationToken).ConfigureAwait(false);

        return GenerateValidatedSsccNumber(sscc);
    }
}
