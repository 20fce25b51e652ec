namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

/// <summary>
/// One chart item: a category, its display name and its numeric value.
/// </summary>
public class CategoryDataViewModel<TCategoryEnum, TEnumFormatter> : BaseViewModel
    where TEnumFormatter : IEnumFormatter<TCategoryEnum>
{
    private readonly TEnumFormatter _enumFormatter;

    public new CategoryData<TCategoryEnum> CategoryData { get; }

    public string CategoryName { get; }

    public double Value { get; }
}
