using System;
using CYLATRO.WMS.Domain.EAN128;
using Xunit;

namespace ClientLib.Tests
{
	/// <summary>
	/// GS1-128 codes scanned on goods: the workflows take GTIN, batch, best-before date, serial
	/// number and count from them, and use the input as typed when it is no valid code.
	/// </summary>
	public class Ean128ParserTests
	{
		private const string GS = "\u001d";
		private const string Gtin = "04012345678901";

		[Theory]
		[InlineData("(01)" + Gtin + "(17)270615(10)ABC12(21)S1(30)5")]
		[InlineData("]C101" + Gtin + "1727061510ABC12" + GS + "21S1" + GS + "305")]
		[InlineData(GS + "01" + Gtin + "1727061510ABC12" + GS + "21S1" + GS + "305")]
		public void ReadsEveryValueInBracketedAndScannedNotation(string code)
		{
			var values = Ean128Parser.Parse(code);

			Assert.Equal(Gtin, values.GTIN);
			Assert.Equal(new DateTime(2027, 6, 15), values.Mhd);
			Assert.Equal("ABC12", values.Charge);
			Assert.Equal("S1", values.Seriennummer);
			Assert.Equal(5, values.Anzahl);
		}

		[Theory]
		[InlineData("(02)" + Gtin + "(37)12", 12)]
		[InlineData("(01)" + Gtin + "(30)7(37)12", 7)]
		public void TakesGtinAndCountOfTheContentWhenTheCodeHasNoOthers(string code, int anzahl)
		{
			var values = Ean128Parser.Parse(code);

			Assert.Equal(Gtin, values.GTIN);
			Assert.Equal(anzahl, values.Anzahl);
		}

		[Theory]
		[InlineData("(17)270615", "2027-06-15")]
		[InlineData("(17)270600", "2027-06-30")]
		[InlineData("(17)280200", "2028-02-29")]
		[InlineData("(15)270100", "2027-01-31")]
		[InlineData("(15)270101(17)270202", "2027-02-02")]
		[InlineData("(10)ABC", "0001-01-01")]
		public void ReadsTheBestBeforeDateWithDayZeroAsLastDayOfTheMonth(string code, string mhd)
		{
			Assert.Equal(DateTime.Parse(mhd), Ean128Parser.Parse("(01)" + Gtin + code).Mhd);
		}

		[Theory]
		[InlineData("(01)04012345678902(10)ABC")]
		[InlineData("(01)0401234567890(10)ABC")]
		[InlineData("(01)" + Gtin + "(17)271301")]
		[InlineData("(01)" + Gtin + "(17)270631")]
		[InlineData("(01)" + Gtin + "(30)5A")]
		[InlineData("(05)123(10)ABC")]
		[InlineData("]C10104012345678")]
		[InlineData("Hallo")]
		public void RefusesCodesThatAreNoValidGs1(string code)
		{
			var values = Ean128Parser.Parse(code);

			Assert.Null(values.GTIN);
			Assert.Null(values.Charge);
			Assert.Equal(DateTime.MinValue, values.Mhd);
		}

		/// <summary>
		/// Search fields pass allowUnmarkedInput false, so a typed article number is never read as
		/// a GS1 code; a scan carries its symbology identifier or group separator.
		/// </summary>
		[Theory]
		[InlineData("01" + Gtin, true, Gtin)]
		[InlineData("01" + Gtin, false, null)]
		[InlineData("]C101" + Gtin, false, Gtin)]
		[InlineData("01" + Gtin + "10A" + GS + "21B", false, Gtin)]
		public void ReadsUnmarkedInputOnlyWhenAllowed(string code, bool allowUnmarkedInput, string gtin)
		{
			Assert.Equal(gtin, Ean128Parser.Parse(code, allowUnmarkedInput).GTIN);
		}
	}
}
