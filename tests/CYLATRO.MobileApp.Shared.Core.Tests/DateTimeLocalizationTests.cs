/*
 * Checks that the German-culture parser reads a day-month-year date whatever the separator, with
 * none or with a two-digit year. It refuses input that carries a time, starts with the year, or is
 * empty or null. The formatter joins date and time with a bar and gives null for
 * DateTime.MinValue.
 */
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Localization;
using Xunit;

namespace CYLATRO.MobileApp.Shared.Core.Tests;

public class DateTimeLocalizationTests
{
	private static readonly CultureInfoWrapper German = new(new CultureInfo("de-DE"));

	[Theory]
	[InlineData("31.12.2024")]
	[InlineData("31122024")]
	[InlineData("31/12/24")]
	[InlineData(" 31,12,2024 ")]
	public void ParsesShortDatesWithAnySeparator(string input)
	{
		Assert.Equal(new DateTime(2024, 12, 31), new DateTimeParser(German).ParseDateString(input));
	}

	[Theory]
	[InlineData("31.12.2024 10:00")]
	[InlineData("2024-12-31")]
	[InlineData("")]
	[InlineData(null)]
	public void RefusesWhatIsNoShortDate(string input)
	{
		Assert.Null(new DateTimeParser(German).ParseDateString(input));
	}

	[Fact]
	public void FormatsDatesAndLeavesMinValueEmpty()
	{
		var formatter = new DateTimeFormatter(German);

		Assert.Equal("31.12.2024 | 13:45", formatter.ToShortDateTime(new DateTime(2024, 12, 31, 13, 45, 0)));
		Assert.Null(formatter.ToShortDateTime(DateTime.MinValue));
	}
}
