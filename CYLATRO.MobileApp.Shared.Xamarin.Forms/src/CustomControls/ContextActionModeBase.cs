using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// The one context action mode of the app: which cell is selected and which actions it
    /// offers. The platform shows the actions when OnStart is raised, rebuilds them on
    /// OnMenuChanged and ends its mode on OnFinish.
    /// </summary>
    public class ContextActionModeBase
    {
        private ContextActionCell _selectedCell;

        protected ContextActionModeBase()
        {
        }

        public static ContextActionModeBase Instance { get; } = new ContextActionModeBase();

        public event Action OnStart;

        public event Action OnFinish;

        public event Action OnMenuChanged;

        public bool IsActive => _selectedCell != null;

        /// <summary>
        /// The binding context of the selected cell, handed to the commands of its actions.
        /// </summary>
        public object SelectedBindingContext => _selectedCell?.BindingContext;

        public List<MenuItem> GetActionItems()
        {
            return _selectedCell?.ActionItems;
        }

        /// <summary>
        /// While actions are shown, a tap selects another cell or, on the selected one, closes
        /// the actions. Otherwise a tap is left to the list.
        /// </summary>
        public void OnClick(ContextActionCell cell)
        {
            if (IsActive)
            {
                OnLongClick(cell);
            }
        }

        /// <summary>
        /// Selects the cell and shows its actions; on the selected cell the actions close.
        /// </summary>
        public void OnLongClick(ContextActionCell cell)
        {
            if (cell == null)
            {
                return;
            }

            if (ReferenceEquals(cell, _selectedCell))
            {
                CloseContextAction();
                return;
            }

            var wasActive = IsActive;
            if (wasActive)
            {
                _selectedCell.IsSelected = false;
            }

            _selectedCell = cell;
            cell.IsSelected = true;

            if (wasActive)
            {
                OnMenuChanged?.Invoke();
            }
            else
            {
                OnStart?.Invoke();
            }
        }

        public void CloseContextAction()
        {
            if (!IsActive)
            {
                return;
            }

            _selectedCell.IsSelected = false;
            _selectedCell = null;

            OnFinish?.Invoke();
        }
    }
}
