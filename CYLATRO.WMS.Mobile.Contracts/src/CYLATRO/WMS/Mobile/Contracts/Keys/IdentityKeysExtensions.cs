/*
 * Turns a sequence of identity keys into a DataTable whose columns are the public properties of T
 * marked with [Key]. CreateDataTableResult reflects over T once, adding the columns and keeping
 * the chosen PropertyInfos. GetDataRow then reads those same properties from each key into a new
 * row, which DataTableResult appends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

public static class IdentityKeysExtensions
{
	public static bool IsNullOrNew<T>(this IIdentityKey<T> src)
	{
		return src == null || src.IsNew();
	}

	/// <summary>
	/// Columns come from typeof(T), not each key's runtime type. An empty sequence yields a table
	/// with columns but no rows. For FirmaKey, keys 5 and 7 give one int column kFirma with rows 5
	/// and 7.
	/// </summary>
	public static DataTable KeyPropertiesToDataTable<T>(this IEnumerable<IIdentityKey<T>> keys)
	{
		var dataTableResult = CreateDataTableResult(typeof(T));

		foreach (var key in keys)
		{
			var dataRow = GetDataRow(dataTableResult, key);
			dataTableResult.AddDataTableRow(dataRow);
		}

		return dataTableResult.DataTable;
	}

	private static DataRow GetDataRow<T>(DataTableResult dataTableResult, IIdentityKey<T> identityKey)
	{
		var dataRow = dataTableResult.DataTable.NewRow();

		foreach (var prop in dataTableResult.PropertyInfos)
		{
			var val = prop.GetValue(identityKey);
			dataRow[prop.Name] = val;
		}

		return dataRow;
	}

	/// <summary>
	/// Unwraps an array to its element type, then a generic type to its first type argument. For
	/// example, int[] gives int and List&lt;string&gt; gives string.
	/// </summary>
	private static Type GetListItemType(Type keyType)
	{
		if (keyType.BaseType == typeof(Array))
		{
			keyType = keyType.GetElementType();
		}

		if (!keyType.IsGenericType)
		{
			return keyType;
		}

		return keyType.GetGenericArguments().First();
	}

	private static DataTableResult CreateDataTableResult(Type listItemType)
	{
		var dataTable = new DataTable();
		var propertyInfos = new List<PropertyInfo>();

		foreach (var prop in listItemType.GetProperties())
		{
			if (!prop.GetCustomAttributes(typeof(KeyAttribute), false).Any())
			{
				continue;
			}

			dataTable.Columns.Add(prop.Name, prop.PropertyType);
			propertyInfos.Add(prop);
		}

		return new DataTableResult(dataTable, propertyInfos);
	}

	private sealed class DataTableResult
	{
		private readonly ICollection<PropertyInfo> _propertyInfos;

		public DataTableResult(DataTable dataTable, ICollection<PropertyInfo> propertyInfos)
		{
			DataTable = dataTable;
			_propertyInfos = propertyInfos;
		}

		public DataTable DataTable { get; }

		public IEnumerable<PropertyInfo> PropertyInfos => _propertyInfos;

		public void AddDataTableRow(DataRow dataRow)
		{
			DataTable.Rows.Add(dataRow);
		}
	}
}
