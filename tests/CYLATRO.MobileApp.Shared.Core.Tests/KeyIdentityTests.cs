/*
 * Tests for the key types: stored keys compare by value and by key type, a key of -1 counts as not
 * yet stored and equals only itself, == accepts null on either side, and KeyPropertiesToDataTable
 * names its column after the key type.
 */
using System.Data;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using Xunit;

namespace CYLATRO.MobileApp.Shared.Core.Tests;

public class KeyIdentityTests
{
	[Fact]
	public void StoredKeysCompareByValue()
	{
		var a = new WarenLagerPlatzKey(7);
		var b = new WarenLagerPlatzKey(7);

		Assert.True(a == b);
		Assert.Equal(a.GetHashCode(), b.GetHashCode());
		Assert.False(a == new WarenLagerPlatzKey(8));
		// Same number but a different key type, so the keys are not equal.
		Assert.False(a.Equals(new ArtikelKey(7)));
	}

	[Fact]
	public void KeyNotYetStoredNeverEqualsAnotherOne()
	{
		var a = new ArtikelKey(-1);

		Assert.False(a == new ArtikelKey(-1));
		Assert.True(a == a);
		Assert.True(a.IsNullOrNew());
		Assert.True(((ArtikelKey)null).IsNullOrNew());
		Assert.False(new ArtikelKey(0).IsNullOrNew());
	}

	[Fact]
	public void EqualityOperatorHandlesNull()
	{
		ArtikelKey none = null;

		Assert.True(none == null);
		Assert.False(new ArtikelKey(1) == null);
		Assert.False(none == new ArtikelKey(1));
	}

	[Fact]
	public void KeyTableTakesItsColumnsFromTheKeyType()
	{
		var table = new[] { 7, 8 }.Select(k => new ArtikelKey(k)).KeyPropertiesToDataTable();

		Assert.Equal("kArtikel", Assert.Single(table.Columns.Cast<DataColumn>()).ColumnName);
		Assert.Equal(8, table.Rows[1]["kArtikel"]);
		// An empty list still yields one column, so the columns come from the key type and not
		// from the rows.
		Assert.Single(new List<IIdentityKey<ArtikelKey>>().KeyPropertiesToDataTable().Columns);
	}
}
