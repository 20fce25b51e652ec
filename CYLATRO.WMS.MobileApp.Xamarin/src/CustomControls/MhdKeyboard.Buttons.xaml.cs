/*
 * Builds the date keyboard's buttons and panels in code, binding each button by property path to
 * MhdKeyboardViewModel members. Paths resolve against the inherited binding context, which these
 * helpers never set. Month and year buttons share one helper and differ only in which view model
 * collections they index. The grid helpers place buttons in panels the caller creates.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public partial class MhdKeyboard : ContentView
    {
        /// <summary>
        /// Each number button reads the element at its own index, for example "MonthButtonTexts[3]"
        /// for month index 3.
        /// </summary>
        private static Button CreateNumberButton(string parametersPath, string textsPath, int index)
        {
            var button = new Button();
            button.SetBinding(Button.CommandProperty, nameof(MhdKeyboardViewModel.NumberCommand));
            // NumberCommand gets the parameter at the same index as the text, so both collections
            // must line up element by element.
            button.SetBinding(Button.CommandParameterProperty, $"{parametersPath}[{index}]");
            button.SetBinding(Button.TextProperty, $"{textsPath}[{index}]");
            return button;
        }

        private static Button CreateMonthButton(int index)
        {
            return CreateNumberButton(nameof(MhdKeyboardViewModel.MonthButtonParameters), nameof(MhdKeyboardViewModel.MonthButtonTexts), index);
        }

        private static Button CreateYearButton(int index)
        {
            return CreateNumberButton(nameof(MhdKeyboardViewModel.YearButtonParameters), nameof(MhdKeyboardViewModel.YearButtonTexts), index);
        }

        private static Button CreateCancelButton()
        {
            var button = new Button();
            button.SetBinding(Button.CommandProperty, nameof(MhdKeyboardViewModel.CancelCommand));
            button.SetBinding(Button.TextProperty, nameof(MhdKeyboardViewModel.CancelButtonText));
            return button;
        }

        private static Button CreateOkButton()
        {
            var button = new Button();
            button.SetBinding(Button.CommandProperty, nameof(MhdKeyboardViewModel.OkCommand));
            button.SetBinding(Button.TextProperty, nameof(MhdKeyboardViewModel.OkButtonText));
            return button;
        }

        /// <summary>
        /// Months at indices 10 and 11 go in columns 0 and 1 of the row the caller picks.
        /// </summary>
        private static void AddLastMonthButtons(Grid monthPanel, int row)
        {
            monthPanel.Children.Add(CreateMonthButton(10), 0, row);
            monthPanel.Children.Add(CreateMonthButton(11), 1, row);
        }

        private static void AddActionButtons(Grid actionPanel)
        {
            // Cancel sits in column 0 and OK in column 1, both on row 0.
            actionPanel.Children.Add(CreateCancelButton(), 0, 0);
            actionPanel.Children.Add(CreateOkButton(), 1, 0);
        }

        private static Grid CreateYearPanel()
        {
            var yearPanel = new Grid();
            // The year panel shows only while the view model reports the year as the current
            // component.
            yearPanel.SetBinding(IsVisibleProperty, nameof(MhdKeyboardViewModel.IsYearCurrentComponent));
            // One button for each of the view model's 14 years, five to a row as the months.
            for (int index = 0; index < 14; index++)
            {
                // Index 13 gives column 3, row 2, so rows 0 and 1 hold five buttons each and row 2
                // holds four.
                yearPanel.Children.Add(CreateYearButton(index), index % 5, index / 5);
            }
            return yearPanel;
        }
    }
}
