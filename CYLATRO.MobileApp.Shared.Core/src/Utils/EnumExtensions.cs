/*
 * Turns a boxed int into a defined member of TTargetType, falling back to defaultValue for null,
 * other types or undefined numbers.
 */
using System;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
	public static class EnumExtensions
	{
		public static TTargetType ConvertIntEnum<TTargetType>(this object value, TTargetType defaultValue = default)
		{
			if (value == null)
			{
				return defaultValue;
			}

			try
			{
				// Unboxing fails for anything but an int, and the exception is caught.
				var enumValue = (int)value;
				if (Enum.IsDefined(typeof(TTargetType), enumValue))
				{
					return (TTargetType)Enum.ToObject(typeof(TTargetType), enumValue);
				}
			}
			catch (Exception)
			{
				// ignored
			}

			return defaultValue;
		}
	}
}
