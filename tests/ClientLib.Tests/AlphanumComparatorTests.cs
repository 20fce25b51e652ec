/*
 * Compares in both argument orders that digit runs compare by numeric value: 2 before 10, A.07
 * equal to A.7. A shorter prefix sorts first, and letters decide before later numbers.
 */
using System;
using CYLATRO.WMS.MobileApp.Utils;
using Xunit;

namespace ClientLib.Tests
{
	/// <summary>Place names in lists are ordered as people count: "A.2" before "A.10".</summary>
	public class AlphanumComparatorTests
	{
		[Theory]
		[InlineData("2", "10", -1)]
		[InlineData("A2", "A10", -1)]
		[InlineData("9.01.01", "10.01.01", -1)]
		[InlineData("A.02.21", "A.10.21", -1)]
		[InlineData("A.19.33", "B.01.21", -1)]
		[InlineData("A", "A1", -1)]
		[InlineData("A.07", "A.7", 0)]
		[InlineData("A.01.21", "A.01.21", 0)]
		public void ComparesDigitRunsByTheirValue(string x, string y, int sign)
		{
			var comparator = new AlphanumComparator();

			Assert.Equal(sign, Math.Sign(comparator.Compare(x, y)));
			Assert.Equal(-sign, Math.Sign(comparator.Compare(y, x)));
		}
	}
}
