namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    using Base;
    using CYLATRO.WMS.MobileApp.Model.Dashboard;
    using System;

    /// <inheritdoc />
    public class DatetimeDataViewModel
        : BaseViewModel
    {
        /// <inheritdoc />
        public DatetimeDataViewModel(IBaseViewModelParams parameters, DatetimeData categoryData)
            : base(parameters)
        {
            // Copies the values at construction, so later changes to the DatetimeData object do
            // not show up in the bar.
            CategoryData = categoryData ?? throw new ArgumentNullException(nameof(categoryData));

            NumberOfItems = CategoryData.NumberOfItems;
            Date = CategoryData.Date;
        }

        /// <summary>
        /// Gets the current <see cref="DatetimeData"/>.
        /// </summary>
        public DatetimeData CategoryData { get; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        public DateTime Date { get; }

        /// <summary>
        /// Gets the number of items for the current object.
        /// </summary>
        public int NumberOfItems { get; }
    }
}
