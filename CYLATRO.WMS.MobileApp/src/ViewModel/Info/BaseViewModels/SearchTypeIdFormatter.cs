/*
 * Turns SearchTypeId values into display text by prefixing the base formatter's localization key
 * with "Info_Search_". Search type texts therefore share that key prefix.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;

    public class SearchTypeIdFormatter : EnumFormatter<SearchTypeId>, ISearchTypeIdFormatter
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SearchTypeIdFormatter"/> class.
        /// </summary>
        public SearchTypeIdFormatter(ILocalizationProvider localizationProvider)
            : base(localizationProvider)
        {
        }

        /// <inheritdoc />
        protected override string GetKeyForEnum(SearchTypeId value)
        {
            return "Info_Search_" + base.GetKeyForEnum(value);
        }
    }
}
