/*
 * Turns SearchOptionId values into display text by prefixing the base formatter's localization key
 * with "Info_Search_". The texts are therefore looked up under search-specific keys.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;

    public class SearchOptionIdFormatter : EnumFormatter<SearchOptionId>, ISearchOptionIdFormatter
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SearchOptionIdFormatter"/> class.
        /// </summary>
        public SearchOptionIdFormatter(ILocalizationProvider localizationProvider)
            : base(localizationProvider)
        {
        }

        /// <inheritdoc />
        protected override string GetKeyForEnum(SearchOptionId value)
        {
            return "Info_Search_" + base.GetKeyForEnum(value);
        }
    }
}
