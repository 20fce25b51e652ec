/*
 * Runs the popup in which the selected dashboard widget gets a new grid position, a larger area or
 * is hidden. The constructor collects the visible, enabled widgets. Changing the start cell or the
 * hide flag re-checks whether confirming is allowed. On confirmation the chosen cell or rectangle
 * is taken from StartColumn/StartRow and EndColumn/EndRow. Widgets already on that area are
 * swapped with the selected one, shrunk by one cell, or moved to the domain's
 * NextDashboardWidgets. The domain is then notified through PlaceholderSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    public class SelectDashboardWidgetPositionViewModel : PageViewModel, IPopupViewModel
    {
        #region private fields

        private readonly IDashboardDomainModel _dashboardDomain;
        /// <summary>
        /// A value of -1 means no start cell is chosen yet, and CanSubmitPosition relies on it.
        /// </summary>
        private int _startColumn = -1;
        private int _startRow = -1;
        private bool _hideWidget = false;

        #endregion

        #region constructor

        public SelectDashboardWidgetPositionViewModel(IPageViewModelParams parameters, IDashboardDomainModel dashboardDomain) : base(parameters)
        {
            _dashboardDomain = dashboardDomain ?? throw new ArgumentNullException(nameof(dashboardDomain));

            // The title key ends with the widget's storage key; "Widget" is shown when that key
            // has no localization.
            var defaultTitle = LocalizationProvider.LocalizeWithDefault("SelectDashboardWidgetPosition_Widget_" +
                                                _dashboardDomain.SelectedDashboardWidget?.StorageKey, "Widget");

            Title = defaultTitle;
            Instruction = LocalizationProvider.Localize("SelectDashboardWidgetPosition_Instruction");
            ConfirmationButtonTitle = LocalizationProvider.Localize("SelectDashboardWidgetPosition_SubmitButton_Title");
            CancelButtonTitle = LocalizationProvider.Localize("SelectDashboardWidgetPosition_CancelButton_Title");
            HideWidgetText = LocalizationProvider.Localize("SelectDashboardWidgetPosition_HideWidgetLabel_Text");
            HideWidgetDescription = LocalizationProvider.Localize("SelectDashboardWidgetPosition_HideWidgetLabel_Description");

            AllWidgets = new List<Widget>();
            AddWidget(SettingsData.Pickliste);
            AddWidget(SettingsData.Paket);
            AddWidget(SettingsData.Auftrag);
            AddWidget(SettingsData.Inventur, isActive: IsWmsLager);
            AddWidget(SettingsData.Pickwagen, isActive: UserStateViewModel?.UserState?.IsRollendeKommissionierungActive);
            AddWidget(SettingsData.Versandboxen, isActive: UserStateViewModel?.UserState?.IsVersandboxenActive);

            ConfirmationCommand = CreateCommand(SelectPlaceholders, CanSubmitPosition, nameof(ConfirmationCommand));
            CancelCommand = CreateCommand(Cancel, nameof(CancelCommand));
        }

        #endregion

        #region public properties

        public string Instruction { get; }
        /// <summary>
        /// End values of -1 mean only one cell is selected, so SelectPlaceholders takes the
        /// single-cell path.
        /// </summary>
        public int EndColumn { get; set; } = -1;
        public int EndRow { get; set; } = -1;
        public List<Widget> AllWidgets { get; }
        public RelayCommand ConfirmationCommand { get; }
        public RelayCommand CancelCommand { get; }
        public string ConfirmationButtonTitle { get; }
        public string CancelButtonTitle { get; }
        public string HideWidgetText { get; }
        public string HideWidgetDescription { get; }
        /// <summary>
        /// Gives one past the last used column: a widget at column 2 spanning 2 yields 4. An empty
        /// dashboard yields 0.
        /// </summary>
        public int MaxColumn => !AllWidgets.Any() ? 0 : AllWidgets.Max(w => w.Column + w.ColumnSpan);
        public int MaxRow => !AllWidgets.Any() ? 0 : AllWidgets.Max(w => w.Row + w.RowSpan);
        public Widget SelectedDashboardWidget => _dashboardDomain.SelectedDashboardWidget;

        public int StartColumn
        {
            get => _startColumn;
            set
            {
                _startColumn = value;
                ConfirmationCommand.OnCanExecuteChanged();
            }
        }

        public int StartRow
        {
            get => _startRow;
            set
            {
                _startRow = value;
                ConfirmationCommand.OnCanExecuteChanged();
            }
        }

        public bool HideWidget
        {
            get => _hideWidget;
            set
            {
                _hideWidget = value;
                ConfirmationCommand.OnCanExecuteChanged();
            }
        }

        #endregion

        #region public methods

        public Widget GetWidgetOnPosition(int column, int row)
        {
            // Spans are half-open, so a widget at column 1 with span 2 covers columns 1 and 2. The
            // first widget covering the cell is returned, or null.
            return AllWidgets.FirstOrDefault(w => w.Column <= column && w.Column + w.ColumnSpan > column && w.Row <= row && w.Row + w.RowSpan > row);
        }

        #endregion

        #region private methods

        private void AddWidget(Widget widget, bool? isActive = true)
        {
            // A null isActive, for example when no user state is available, counts as inactive and
            // leaves the widget out.
            if (widget?.Visibility == true && isActive == true)
            {
                AllWidgets.Add(widget);
            }
        }

        private void SelectOnePlaceholder(int column, int row)
        {
            var width = 1;
            var height = 1;

            var replacedWidget = GetWidgetOnPosition(column, row);

            if (!(replacedWidget is null) && !Equals(replacedWidget, SelectedDashboardWidget))
            {
                // Clicking the origin cell of another widget swaps the two. The selected widget
                // takes that widget's size, and the other widget gets the selected one's old spot.
                // ChangePositions has to run before the selected widget's position is overwritten.
                if (replacedWidget.Column == column && replacedWidget.Row == row)
                {
                    width = replacedWidget.ColumnSpan;
                    height = replacedWidget.RowSpan;

                    ChangePositions(replacedWidget);
                }
                else
                {
                    // Clicking inside another widget shrinks it away from the clicked cell.
                    // Example: a 2x2 widget at (0,0) clicked at (1,1) is on its last column and
                    // row, so RowSpan goes from 2 to 1. If it cannot shrink, it is hidden instead.
                    var widgetMinimized = MinimizeWidget(replacedWidget, replacedWidget.Column + replacedWidget.ColumnSpan - 1 == column, replacedWidget.Row + replacedWidget.RowSpan - 1 == row);

                    if (!widgetMinimized)
                    {
                        AddNextDashboardWidget(replacedWidget);
                    }
                }
            }

            SelectedDashboardWidget.Column = column;
            SelectedDashboardWidget.Row = row;
            SelectedDashboardWidget.ColumnSpan = width;
            SelectedDashboardWidget.RowSpan = height;
            _dashboardDomain.PlaceholderSelected();
        }

        private void SelectPlaceholders()
        {
            var widget = SelectedDashboardWidget;
            if (widget is null)
            {
                return;
            }

            // A hidden widget becomes visible again as soon as it is placed. Hiding removes it
            // from the grid and skips all position logic.
            if (!widget.Visibility && !HideWidget)
            {
                widget.Visibility = true;
                AllWidgets.Add(widget);
            }
            else if (HideWidget)
            {
                widget.Visibility = false;
                AllWidgets.Remove(widget);

                _dashboardDomain.PlaceholderSelected();
                return;
            }

            if (EndColumn < 0 && EndRow < 0)
            {
                SelectOnePlaceholder(StartColumn, StartRow);
                return;
            }

            // The corners are sorted so the user may drag in any direction: start column 3 and end
            // column 1 give startColumn 1, endColumn 3 and width 3.
            var startColumn = Math.Min(StartColumn, EndColumn);
            var startRow = Math.Min(StartRow, EndRow);
            var endColumn = Math.Max(StartColumn, EndColumn);
            var endRow = Math.Max(StartRow, EndRow);
            var width = Math.Abs(StartColumn - EndColumn) + 1;
            var height = Math.Abs(StartRow - EndRow) + 1;

            var replacedWidgets = GetWidgetsOnSelectedPositions(startColumn, startRow, endColumn, endRow);
            // The selected widget may overlap its own target area, so it is excluded from the
            // replaced widgets.
            replacedWidgets.Remove(widget);

            if (replacedWidgets.Count == 1)
            {
                var replacedWidget = replacedWidgets.First();

                // An overlapping widget with exactly the selected rectangle is swapped instead of
                // being shrunk or hidden.
                if (replacedWidget.Column == startColumn && replacedWidget.Row == startRow && replacedWidget.ColumnSpan == width && replacedWidget.RowSpan == height)
                {
                    ChangePositions(replacedWidget);
                }
                else
                {
                    var replacedWidgetEndColumn = replacedWidget.Column + replacedWidget.ColumnSpan - 1;
                    var replacedWidgetEndRow = replacedWidget.Row + replacedWidget.RowSpan - 1;
                    // Shrinking only applies when the selection is a single column or row lying on
                    // that widget's last column or row.
                    var isEndColumn = (replacedWidgetEndColumn == startColumn) && (replacedWidgetEndColumn == endColumn);
                    var isEndRow = (replacedWidgetEndRow == startRow) && (replacedWidgetEndRow == endRow);

                    var widgetMinimized = MinimizeWidget(replacedWidget, isEndColumn, isEndRow);

                    if (!widgetMinimized)
                    {
                        AddNextDashboardWidget(replacedWidget);
                    }
                }
            }
            else if (replacedWidgets.Count > 1)
            {
                // When two or more widgets overlap the selected area, all of them are hidden and
                // moved to the next widgets.
                replacedWidgets.ForEach(AddNextDashboardWidget);
            }

            widget.Column = startColumn;
            widget.Row = startRow;
            widget.ColumnSpan = width;
            widget.RowSpan = height;
            _dashboardDomain.PlaceholderSelected();
        }

        private List<Widget> GetWidgetsOnSelectedPositions(int minColumn, int minRow, int endColumn, int endRow)
        {
            // Inclusive bounds: a widget at columns 0–1 intersects a selection from column 1 to 3,
            // because its last column 1 is at least the minimum column 1.
            return AllWidgets.Where(w => w.Column <= endColumn && w.Column + w.ColumnSpan - 1 >= minColumn && w.Row <= endRow && w.Row + w.RowSpan - 1 >= minRow).ToList();
        }

        private void ChangePositions(Widget replacedWidget)
        {
            replacedWidget.Column = SelectedDashboardWidget.Column;
            replacedWidget.Row = SelectedDashboardWidget.Row;
            replacedWidget.ColumnSpan = SelectedDashboardWidget.ColumnSpan;
            replacedWidget.RowSpan = SelectedDashboardWidget.RowSpan;
        }

        private bool MinimizeWidget(Widget replacedWidget, bool isEndColumn, bool isEndRow)
        {
            // Reports whether one span was reduced. Both flags set prefer reducing RowSpan and
            // fall back to ColumnSpan. When no flag applies, or the flagged span is already 1, the
            // result is false.
            var isWidgetMinimized = true;

            if (isEndColumn && isEndRow)
            {
                if (replacedWidget.RowSpan > 1)
                {
                    replacedWidget.RowSpan -= 1;
                }
                else if (replacedWidget.ColumnSpan > 1)
                {
                    replacedWidget.ColumnSpan -= 1;
                }
            }
            else if (isEndColumn && replacedWidget.ColumnSpan > 1)
            {
                replacedWidget.ColumnSpan -= 1;
            }
            else if (isEndRow && replacedWidget.RowSpan > 1)
            {
                replacedWidget.RowSpan -= 1;
            }
            else
            {
                isWidgetMinimized = false;
            }

            return isWidgetMinimized;
        }

        private void AddNextDashboardWidget(Widget nextWidget)
        {
            // A displaced widget is hidden and leaves the grid, and the domain model receives it
            // in its NextDashboardWidgets list.
            nextWidget.Visibility = false;
            AllWidgets.Remove(nextWidget);
            _dashboardDomain.NextDashboardWidgets.Add(nextWidget);
        }

        private bool CanSubmitPosition()
        {
            // Confirming needs a chosen start cell unless the widget is to be hidden, which needs
            // no position.
            return ((StartColumn >= 0) && (StartRow >= 0)) || HideWidget;
        }

        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }

        #endregion
    }
}
