/*
 * Tracks an expander's open state and drives optional callbacks: opening refreshes the data when a
 * change is indicated, and closing runs the collapse action.
 */
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class ExpanderViewModel
    {
        private readonly Action _refreshData;
        private readonly Action _collapse;
        private readonly Func<bool> _hasChanged;
        private bool _isExpanded;

        public ExpanderViewModel(Action refreshData = null, Action collapse = null, Func<bool> hasChanged = null)
        {
            _refreshData = refreshData;
            _collapse = collapse;
            _hasChanged = hasChanged;
        }

        public bool? HasChanged { get; set; }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                if (_isExpanded)
                {
                    RefreshDataIfChanged();
                }
                else
                {
                    _collapse?.Invoke();
                }
            }
        }

        public void RefreshDataIfChanged()
        {
            // An explicit HasChanged value wins over the callback; when it is null and no callback
            // exists, the refresh always runs. Example: HasChanged set to false skips the refresh
            // even if the callback would return true.
            if (HasChanged.HasValue
                ? HasChanged.Value 
                : _hasChanged == null || _hasChanged())
            {
                _refreshData?.Invoke();
            }
        }

        public void RefreshDataIfVisible()
        {
            // Unlike RefreshDataIfChanged, this ignores the change state and refreshes whenever
            // the expander is open.
            if (IsExpanded)
            {
                _refreshData?.Invoke();
            }
        }
    }
}
