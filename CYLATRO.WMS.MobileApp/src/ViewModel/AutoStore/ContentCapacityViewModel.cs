/*
 * One list entry of the content-capacity popup. It holds a fill fraction and its label: localized
 * text for full and empty, otherwise the fraction written in steps of the configured step count.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.AutoStore
{
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Model.AutoStore;

    public class ContentCapacityViewModel : BaseViewModel
    {
        public ContentCapacityViewModel(IBaseViewModelParams parameters, IAutoStoreState autoStoreState, decimal capacity)
            : base(parameters)
        {
            if (capacity == decimal.One)
            {
                this.Title = this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_Full");
            }
            else if (capacity == decimal.Zero)
            {
                this.Title = this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_Empty");
            }
            else
            {
                var contentCapacitySteps = autoStoreState.ContentCapacitySteps;
                // The fraction is turned back into whole steps. For example, 0.75 with 4 steps
                // gives 3.00, which the "#" format prints as "3", so the label reads "3/4".
                var numerator = capacity * contentCapacitySteps;
                this.Title = $"{numerator:#}/{contentCapacitySteps}";
            }

            this.Capacity = capacity;
        }

        public string Title { get; }
        public decimal Capacity { get; }
    }
}
