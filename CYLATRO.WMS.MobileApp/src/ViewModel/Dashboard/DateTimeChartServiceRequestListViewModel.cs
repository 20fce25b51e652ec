/*
 * Shows the results of a date-time preview list request, wrapping each DatetimeDataPreview in a
 * DatetimeDataPreviewModel. Before a result is wrapped, it receives the formatter held in
 * DateTimeToStringFormatter. The owning chart sets that formatter through its ListViewModel
 * setter, so preview titles format dates to match the chart's step.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using Components;
    using CYLATRO.MobileApp.Shared.Core.Service.Requests;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using System.Collections.Generic;

    /// <inheritdoc />
    public class DateTimeChartServiceRequestListViewModel<TServiceRequestType> 
        : ServiceListRequestListViewModel<DatetimeDataPreview, DatetimeDataPreviewModel, TServiceRequestType>
        where TServiceRequestType : class, IServiceListRequest<DatetimeDataPreview>
    {
        /// <inheritdoc />
        public DateTimeChartServiceRequestListViewModel(IBaseViewModelParams parameters, TServiceRequestType serviceListRequest)
            : base(parameters, serviceListRequest)
        {
        }

        /// <summary>
        /// Gets the date time to string formatter.
        /// </summary>
        public IDateTimeToStringFormatter DateTimeToStringFormatter { get; set; }

        /// <inheritdoc />
        protected override void AddViewModelsForResultItem(DatetimeDataPreview model, List<DatetimeDataPreviewModel> viewModels)
        {
            // The formatter must be on the model before the wrapper is created, because the
            // preview title reads it from the model. When it is null, the title's date part is
            // empty.
            model.DateTimeToStringFormatter = DateTimeToStringFormatter;
            var datetimeDataPreviewModel = CreateViewModel<DatetimeDataPreviewModel>(model);
            viewModels.Add(datetimeDataPreviewModel);
        }
    }
}
