/*
 * Combines the number builder and the check digit calculator. To generate a number, it null-checks
 * the container, its base number and its serial reference, builds the 17-digit body, computes the
 * body's check digit and appends it. Validation null-checks the number and hands it to the
 * calculator.
 */
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

internal class SsccNumberModel
    : ISsccNumberModel
{
    private readonly ISsccCheckDigitCalculator _checkDigitCalculator;
    private readonly ISsccNumberBuilder _numberBuilder;

    public SsccNumberModel(
        ISsccCheckDigitCalculator checkDigitCalculator,
        ISsccNumberBuilder numberBuilder)
    {
        _checkDigitCalculator = checkDigitCalculator;
        _numberBuilder = numberBuilder;
    }
    
    public bool ValidateCheckDigit(string fullSsccNumber)
    {
        CodeGuard.ArgumentNotNull(fullSsccNumber, nameof(fullSsccNumber));
        return _checkDigitCalculator.ValidateCheckDigit(fullSsccNumber);
    }
    
    public string GenerateFullSsccNumber(ISerialShippingContainerCode sscc)
    {
        CodeGuard.ArgumentNotNull(sscc, nameof(sscc));
        // The builder reads BaseNumber.Length without a null check of its own, so both strings are
        // checked here first.
        CodeGuard.ArgumentNotNull(sscc.BaseNumber, nameof(sscc.BaseNumber));
        CodeGuard.ArgumentNotNull(sscc.SerialReference, nameof(sscc.SerialReference));

        var ssccNumberWithoutCheckDigit = _numberBuilder.CreateSsccNumberWithoutChecksum(sscc);
        var checkDigit = _checkDigitCalculator.CalculateCheckDigit(ssccNumberWithoutCheckDigit);

        return _numberBuilder.BuildFullSsccNumber(ssccNumberWithoutCheckDigit, checkDigit);
    }
}
