/*
 * Assembles SSCC strings. The reservation number is written as invariant-culture text, followed by
 * the base number. The serial reference comes last, left-padded with zeros to fill 17 characters.
 * A check digit can then be appended.
 */
using System.Globalization;
using CYLATRO.Shared.Extensions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight;
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

public class SsccNumberBuilder
    : ISsccNumberBuilder
{
    private const int SsccNumberLengthWithoutCheckDigit = 17;
    private const char PaddingCharacter = '0';

    public string CreateSsccNumberWithoutChecksum(ISerialShippingContainerCode sscc)
    {
        CodeGuard.ArgumentNotNull(sscc, nameof(sscc));

        var reservationNumberAsString = sscc.ReservationNumber.ToString(CultureInfo.InvariantCulture);
        // Example: reservation 3 and base 1234567 use 8 characters. Serial reference 42 is padded
        // to 000000042, giving 31234567000000042.
        var currentLength = reservationNumberAsString.Length + sscc.BaseNumber.Length;
        var paddedSerialReference = PadSerialReference(
            sscc.SerialReference,
            SsccNumberLengthWithoutCheckDigit - currentLength);

        return reservationNumberAsString + sscc.BaseNumber + paddedSerialReference;
    }
    
    public string BuildFullSsccNumber(string ssccNumber17Digits, int checkDigit)
    {
        CodeGuard.ArgumentNotNull(ssccNumber17Digits, nameof(ssccNumber17Digits));
        
        return ssccNumber17Digits + checkDigit.ToString(CultureInfo.InvariantCulture);
    }

    public string PadSerialReference(string serialReference, int remainingLength)
    {
        CodeGuard.ArgumentNotNull(serialReference, nameof(serialReference));
        
        // PadLeft never shortens the string. A serial reference longer than remainingLength leaves
        // the result longer than 17 characters, and a negative length throws.
        return serialReference.PadLeft(remainingLength, PaddingCharacter);
    }
}
