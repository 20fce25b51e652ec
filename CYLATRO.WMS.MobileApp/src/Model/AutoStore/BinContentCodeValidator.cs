using System.Globalization;

namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    /// <summary>
    /// Reads a scanned bin content code. A content code is a fraction "filled steps/step count",
    /// e.g. "3/4" for a bin filled to three of four steps; the step count must match the
    /// configured number of content capacity steps.
    /// </summary>
    public static class BinContentCodeValidator
    {
        private const char Separator = '/';

        /// <summary>
        /// Returns true when the input is a content code for the given step count; the trimmed
        /// code is handed out in contentCode.
        /// </summary>
        public static bool ValidateScanBinContentCode(string scanInput, int contentCapacitySteps, out string contentCode)
        {
            contentCode = null;

            if (string.IsNullOrWhiteSpace(scanInput) || contentCapacitySteps <= 0)
            {
                return false;
            }

            var code = scanInput.Trim();
            if (!TryParse(code, out var numerator, out var denominator))
            {
                return false;
            }

            if (denominator != contentCapacitySteps || numerator < 0 || numerator > denominator)
            {
                return false;
            }

            contentCode = code;
            return true;
        }

        /// <summary>
        /// Splits a content code checked by ValidateScanBinContentCode into its filled steps and
        /// its step count.
        /// </summary>
        public static (int numerator, int denominator) GetStepsFromContentCode(string contentCode)
        {
            TryParse(contentCode?.Trim(), out var numerator, out var denominator);
            return (numerator, denominator);
        }

        private static bool TryParse(string code, out int numerator, out int denominator)
        {
            numerator = 0;
            denominator = 0;

            var parts = code?.Split(Separator);
            if (parts == null || parts.Length != 2)
            {
                return false;
            }

            return int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out numerator)
                && int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out denominator);
        }
    }
}
