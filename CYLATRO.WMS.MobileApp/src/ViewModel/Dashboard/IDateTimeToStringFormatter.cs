using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    /// <summary>
    /// Service to format a <see cref="DateTime" />
    /// </summary>
    public interface IDateTimeToStringFormatter
    {
        /// <summary>
        /// Format that is used when formatting a diagram item (see <see cref="AbstractDiagramWithDateAxisItem" />).
        /// </summary>
        string DateLabelFormat { get; }

        /// <summary>
        /// Format a datetime
        /// </summary>
        /// <param name="dateTime">Datetime to format</param>
        string FormatDateTitle(DateTime dateTime);
    }
}
