/*
 * Turns an ArtikelSpeicherType value into display text. It looks up the key the base class gives
 * for the value in the localization provider.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    public class ArtikelSpeicherTypeFormatter : EnumFormatter<ArtikelSpeicherType>, IArtikelSpeicherTypeFormatter
    {
        /// <summary>
        /// Kept as its own field so FormatEnum can call Localize directly.
        /// </summary>
        private readonly ILocalizationProvider _localizationProvider;
        public ArtikelSpeicherTypeFormatter(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {
            _localizationProvider = localizationProvider;
        }

        public override string FormatEnum(ArtikelSpeicherType value)
        {
            var key = GetKeyForEnum(value);
            var localizedText = _localizationProvider.Localize(key);

            // When the provider returns null for the key, the enum member's ToString() name is
            // shown instead.
            return localizedText ?? value.ToString();
        }
    }
}
