using System;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Localization;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter
{
	/// <summary>
	/// Turns an enum value into localized text. The value is mapped to a resource key, which the
	/// localization provider resolves.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public abstract class EnumFormatter<T> : IEnumFormatter<T>
	{
		private readonly ILocalizationProvider _localizationProvider;

		protected EnumFormatter(ILocalizationProvider localizationProvider)
		{
			_localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
		}

		protected virtual string GetKeyForEnum(T value)
		{
			// The value must not be null. Color.Red gives the key "Color_Red". Subclasses may
			// override this to change the key scheme.
			return $"{value.GetType().Name}_{value}";
		}

		public virtual string FormatEnum(T value)
		{
			var key = GetKeyForEnum(value);
			return _localizationProvider.Localize(key);
		}
	}
}
