/*
 * Computes and checks the GS1 mod-10 check digit of an SSCC. The first 17 digits are weighted 3
 * and 1 in turn, starting from the rightmost. The check digit is whatever lifts their sum to the
 * next multiple of 10.
 */
using CYLATRO.WMS.Domain.Contracts.Shipment.Freight.Services;

namespace CYLATRO.WMS.Domain.Shipment.Freight;

public class SsccCheckDigitCalculator
    : ISsccCheckDigitCalculator
{
    private const int SsccNumberLengthWithoutCheckDigit = 17;
    private const int CheckDigitModuloValue = 10;

    private const int CheckDigitWeightingFactorOdd = 3;
    private const int CheckDigitWeightingFactorEven = 1;

    public int CalculateCheckDigit(string ssccNumber)
    {
        var checksum = 0;

        for (int i = 0; i < SsccNumberLengthWithoutCheckDigit; i++)
        {
            // Reads from right to left, so i = 0 is the 17th character. A shorter string or a
            // non-digit character throws.
            var currentDigit = int.Parse(ssccNumber[SsccNumberLengthWithoutCheckDigit - i - 1].ToString());

            // https://www.gs1.org/services/how-calculate-gs1-check-digit
            // Odd positions (1st, 3rd, 5th, ...) get weighting factor of 3
            var factor = i % 2 == 0 ? CheckDigitWeightingFactorOdd : CheckDigitWeightingFactorEven;
            checksum += currentDigit * factor;
        }

        var calculatedCheckDigit = checksum % CheckDigitModuloValue;

        // Example: a sum of 87 gives 87 % 10 = 7, so the digit is 3; a sum of 90 gives 0.
        return calculatedCheckDigit != 0 ? CheckDigitModuloValue - calculatedCheckDigit : 0;
    }

    public bool ValidateCheckDigit(string fullSsccNumber)
    {
        // The 18th character is compared with a digit recomputed from the first 17; fewer than 18
        // characters throws.
        var ssccNumberWithoutCheckDigit = fullSsccNumber.Substring(0, SsccNumberLengthWithoutCheckDigit);
        var checkDigit = int.Parse(fullSsccNumber[SsccNumberLengthWithoutCheckDigit].ToString());
        var calculatedCheckDigit = CalculateCheckDigit(ssccNumberWithoutCheckDigit);

        return checkDigit == calculatedCheckDigit;
    }
}
