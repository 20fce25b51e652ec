/*
 * Builds the chart items for a category chart. When the inherited service request succeeds,
 * AddViewModels turns each CategoryData result into a CategoryDataViewModel and stores it in
 * ChartItems. ChartItems then serves as the chart's item list and its count. GetMax passes the
 * largest value, rounded to a whole number, to the base class's axis step calculation.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

using System.Collections;
using System.Collections.ObjectModel;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using Base;
using System;
using System.Linq;

public class CategoryChartViewModel<TCategoryEnum, TEnumFormatter, TServiceListRequestType> : ChartViewModel
    where TEnumFormatter : IEnumFormatter<TCategoryEnum>
    where TServiceListRequestType : class, IServiceListRequest<CategoryData<TCategoryEnum>>
{
    public CategoryChartViewModel(IBaseViewModelParams parameters, TServiceListRequestType serviceListRequest, CategoryWidget settingsWidget) : base(parameters, serviceListRequest, settingsWidget)
    {
        // The base constructor has already rejected null for both arguments. These re-typed
        // properties expose the same objects under their narrower types.
        ServiceRequest = serviceListRequest ?? throw new ArgumentNullException(nameof(serviceListRequest));
        SettingsWidget = settingsWidget ?? throw new ArgumentNullException(nameof(settingsWidget));

        ChartItems = new();
    }

    public ObservableCollection<CategoryDataViewModel<TCategoryEnum, TEnumFormatter>> ChartItems { get; private set; }

    public new TServiceListRequestType ServiceRequest { get; }

    public new CategoryWidget SettingsWidget { get; }

    public override int GetCount()
    {
        return ChartItems.Count;
    }

    protected override IList GetFilteredChartItems()
    {
        return ChartItems;
    }

    protected override void AddViewModels()
    {
        // The list is cleared first, so each successful refresh replaces the items instead of
        // appending to them.
        ChartItems.Clear();

        foreach (var serviceRequestResult in ServiceRequest.ResultList)
        {
            ChartItems.Add(CreateViewModel<CategoryDataViewModel<TCategoryEnum, TEnumFormatter>>(serviceRequestResult));
        }
    }

    protected override int GetMax()
    {
        if (!ChartItems.Any())
        {
            return 0;
        }

        // Rounds half away from zero, e.g. a largest value of 12.5 gives 13 and 12.4 gives 12. An
        // empty list gives 0, which the base then turns into an axis step of 1.
        return (int)Math.Round(ChartItems.Max(i => i.Value), MidpointRounding.AwayFromZero);
    }
}
