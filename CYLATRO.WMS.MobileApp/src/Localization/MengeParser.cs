/*
 * Turns quantity text into decimals, either in the wrapper's culture or, for JSON values, in
 * en-US.
 */
using System;
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class MengeParser : IMengeParser, ICultureInfoContainer
    {
        private readonly ICultureInfoWrapper _cultureInfoWrapper;

        public MengeParser(ICultureInfoWrapper cultureInfoWrapper)
        {
            _cultureInfoWrapper = cultureInfoWrapper ?? throw new ArgumentNullException(nameof(cultureInfoWrapper));
        }
        
        public CultureInfo CultureInfo => _cultureInfoWrapper.CultureInfo;

        public static decimal ParseJsonMenge(string menge)
        {
            //all Mengen from JSON are american culture
            return decimal.Parse(menge, new CultureInfo("en-US")) / 1.0m;
        }

        public static decimal ParseMenge(string menge, CultureInfo locale)
        {
            // Rounds to four places with halves away from zero, so "1.23455" in en-US gives
            // 1.2346. Text the culture can't parse throws from decimal.Parse.
            return Math.Round(decimal.Parse(menge, locale), 4, MidpointRounding.AwayFromZero);
        }

        public decimal ParseMenge(string menge)
        {
            return ParseMenge(menge, CultureInfo);
        }
    }
}
