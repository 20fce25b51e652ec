/*
 * Adds struct membership testing and a reflective check on whether every public property of an
 * object holds nothing.
 */
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
	public static class ObjectExtensions
	{
		public static bool In<T>(this T val, params T[] values) where T : struct
		{
			return values.Contains(val);
		}

		public static bool AreAllPropertiesNullOrNoValue(this object self)
		{
			return self.GetType().GetProperties().All(propertyInfo =>
			{
				var propertyValue = propertyInfo.GetValue(self);
				// IMayHaveValue properties count as empty when HasValue is false. Other properties
				// count only if null. With no properties, the result is true.
				return propertyValue is IMayHaveValue mayHaveValue ? !mayHaveValue.HasValue : propertyValue == null;
			});
		}
	}
}
