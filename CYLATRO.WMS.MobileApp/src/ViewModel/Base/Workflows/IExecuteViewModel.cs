using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows
{
    /// <summary>
    /// View model interface for the "Execute" page.
    /// </summary>
    public interface IExecuteViewModel
    {
        /// <summary>
        /// Headline of the selected object group
        /// </summary>
        string ObjectGroupTitle { get; }

        /// <summary>
        /// Title of the item shown on the page, next to the group headline in ObjectGroupTitle and
        /// the details in Details.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Zusatzinfos
        /// </summary>
        string Details { get; }

        /// <summary>
        /// Action for Selecting the item.
        /// </summary>
        RelayCommand SelectItemCommand { get; }
    }
}
