using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// View model interface for the artikel as displayed in the <see cref="EditControlsListView" />
    /// </summary>
    public interface IEditControlsViewModel
    {
        /// <summary>
        /// Indicates whether the delete button should be visible
        /// </summary>
        bool IsDeleteButtonVisible { get; }

        /// <summary>
        /// Action to delete the item
        /// </summary>
        RelayCommand DeleteCommand { get; }
    }
}
