/*
 * Formats quantities as text in the wrapper's culture, with at most four decimals, and joins pairs
 * of values with a slash.
 */
using System;
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class MengeFormatter : IMengeFormatter, ICultureInfoContainer
    {
        private readonly ICultureInfoWrapper _cultureInfoWrapper;

        public MengeFormatter(ICultureInfoWrapper cultureInfoWrapper)
        {
            _cultureInfoWrapper = cultureInfoWrapper ?? throw new ArgumentNullException(nameof(cultureInfoWrapper));
        }
        
        public CultureInfo CultureInfo => _cultureInfoWrapper.CultureInfo;

        public string FormatMenge(decimal menge)
        {
            // Trailing zeros are dropped and further decimals rounded off: 2.50 gives "2.5" (or
            // "2,5" in a comma culture).
            return menge.ToString("0.####", CultureInfo);
        }

        public string FormatMengeAufPlatz(decimal mengeAktuell, decimal mengeAufPickliste)
        {
            var mengeAufPlatzText = FormatMenge(mengeAktuell);
            var mengeRestText = mengeAktuell - mengeAufPickliste;

            // The rest shows only for a positive pick list amount: (10, 3) gives "10/7", while
            // (10, 0) gives "10".
            if (mengeRestText < mengeAktuell)
            {
                string restPlatzText = FormatMenge(mengeRestText);

                return mengeAufPlatzText + "/" + restPlatzText;
            }

            return mengeAufPlatzText;
        }

        public string FormatMenge(decimal menge, decimal mengeGesammt)
        {
            string mengeGesammtText = FormatMenge(mengeGesammt);

            // (2, 5) gives "2/5", while zero or negative gives just "5".
            if (menge > decimal.Zero)
            {
                return FormatMenge(menge) + "/" + mengeGesammtText;
            }

            return mengeGesammtText;
        }
    }
}
