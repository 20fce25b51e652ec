/*
 * Wraps a DatetimeDataPreview for list display. Its title combines the model's Title with the
 * model's Date, formatted by the formatter stored on the model, and it has no details text.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;

    /// <summary>
    /// Represents a datetime data preview.
    /// </summary>
    public class DatetimeDataPreviewModel
        : PreviewModel<DatetimeDataPreview>
    {
        /// <inheritdoc />
        public DatetimeDataPreviewModel(IBaseViewModelParams parameters, DatetimeDataPreview model)
            : base(parameters, model)
        {
        }

        /// <inheritdoc />
        protected override string GetDetails()
        {
            // No details line is shown for these previews.
            return null;
        }

        /// <inheritdoc />
        protected override string GetTitle()
        {
            // If the model has no formatter, the date part is empty and the title ends with " - ".
            return $"{DefinedModel.Title} - {DefinedModel.DateTimeToStringFormatter?.FormatDateTitle(DefinedModel.Date)}";
        }
    }
}
