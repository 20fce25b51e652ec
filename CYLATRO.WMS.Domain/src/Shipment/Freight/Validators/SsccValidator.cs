/*
 * FluentValidation rules for an SSCC container. The reservation number must be 0 to 9, the base
 * number 7 to 9 characters long, and the serial reference only digits. Each failure carries its
 * own error code.
 */
using FluentValidation;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;

namespace CYLATRO.WMS.Domain.Shipment.Freight.Validators;

public class SsccValidator : AbstractValidator<ISerialShippingContainerCode>
{
    private const int MinimumBaseNumberLength = 7;
    private const int MaximumBaseNumberLength = 9;
    private const int MinimumReservationValue = 0;
    private const int MaximumReservationValue = 9;

    public SsccValidator()
    {
        RuleFor(sscc => sscc.ReservationNumber)
            .InclusiveBetween(MinimumReservationValue, MaximumReservationValue)
            .WithErrorCode("ReservationNumberOutOfRange");

        RuleFor(sscc => sscc.BaseNumber)
            .MinimumLength(MinimumBaseNumberLength)
            .WithErrorCode("BaseNumberLengthTooShort")
            .MaximumLength(MaximumBaseNumberLength)
            .WithErrorCode("BaseNumberLengthTooLong");

        RuleFor(sscc => sscc.SerialReference)
            .Must(serialReference => serialReference.All(char.IsDigit))
            .WithErrorCode("SerialReferenceContainsCharacters");
    }
}
