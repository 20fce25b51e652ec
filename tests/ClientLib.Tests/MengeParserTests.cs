/*
 * Checks MengeParser on quantities typed in a given culture, its rounding to four decimals and its
 * refusal of text that is no number, and that ParseJsonMenge reads the server's point-decimal text
 * whatever the current culture.
 */
using System;
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Localization;
using Xunit;

namespace ClientLib.Tests
{
	/// <summary>Quantities typed by the user and quantities the server sends.</summary>
	public class MengeParserTests
	{
		private static MengeParser For(string culture) => new MengeParser(new CultureInfoWrapper(new CultureInfo(culture)));

		[Theory]
		[InlineData("de-DE", "1,5", "1.5")]
		[InlineData("de-DE", "1.000,25", "1000.25")]
		[InlineData("en-US", "1.5", "1.5")]
		[InlineData("en-US", "1,000.25", "1000.25")]
		public void ParsesInTheUsersCulture(string culture, string input, string menge)
		{
			Assert.Equal(decimal.Parse(menge, CultureInfo.InvariantCulture), For(culture).ParseMenge(input));
		}

		/// <summary>
		/// Midpoints round away from zero: 0,12345 gives 0.1235, and -0,00005 gives -0.0001 instead
		/// of zero.
		/// </summary>
		[Theory]
		[InlineData("0,12344", "0.1234")]
		[InlineData("0,12345", "0.1235")]
		[InlineData("-0,00005", "-0.0001")]
		public void RoundsToFourDecimalsAwayFromZero(string input, string menge)
		{
			Assert.Equal(decimal.Parse(menge, CultureInfo.InvariantCulture), For("de-DE").ParseMenge(input));
		}

		[Fact]
		public void RefusesTextThatIsNoNumber()
		{
			Assert.Throws<FormatException>(() => For("de-DE").ParseMenge("zwei"));
		}

		[Fact]
		public void ReadsServerQuantitiesWithAPointWhateverTheUsersCulture()
		{
			var culture = CultureInfo.CurrentCulture;
			// Under de-DE the point is the group separator, so a culture-bound parse would read
			// "1.5" as 15; the finally restores the thread's culture for later tests.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(1.5m, MengeParser.ParseJsonMenge("1.5"));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}
	}
}
