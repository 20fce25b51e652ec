using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    /// <summary>
    /// Formatter for <see cref="SearchTypeId" />
    /// </summary>
    public interface ISearchTypeIdFormatter : IEnumFormatter<SearchTypeId>
    {
    }
}
