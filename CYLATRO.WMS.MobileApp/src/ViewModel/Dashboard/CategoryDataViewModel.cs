/*
 * Wraps one CategoryData entry for display. Its label is resolved once through the injected enum
 * formatter, and its value is converted to a double at construction. Later changes to the
 * underlying data do not reach CategoryName or Value.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

public class CategoryDataViewModel<TCategoryEnum, TEnumFormatter> : BaseViewModel
    where TEnumFormatter : IEnumFormatter<TCategoryEnum>
{
    private readonly TEnumFormatter _enumFormatter;

    public CategoryDataViewModel(IBaseViewModelParams parameters, TEnumFormatter enumFormatter, CategoryData<TCategoryEnum> categoryData)
        : base(parameters)
    {
        _enumFormatter = enumFormatter;
        CategoryData = categoryData;
        CategoryName = _enumFormatter.FormatEnum(categoryData.CategorieType);
        Value = (double)categoryData.Value;
    }

    public new CategoryData<TCategoryEnum> CategoryData { get; }

    public string CategoryName { get; }

    public double Value { get; }
}
