/*
 * Maps the title returned by the main page's action sheet back to the button it came from and runs
 * that button's action, so callers pass buttons with actions instead of comparing strings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Shows action sheets on the application's root page and runs the action of the chosen
    /// button; a sheet dismissed without a choice counts as cancel.
    /// </summary>
    public class ActionSheetPresenter : IActionSheetPresenter
    {
        private readonly IFormsApplication _application;

        public ActionSheetPresenter(IFormsApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
        }

        public async Task DisplayActionSheetAsync(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons)
        {
            // A null params array counts as no extra buttons, so the Select below gets an empty
            // array.
            var buttons = additionalButtons ?? new ActionSheetButton[0];

            var result = await _application.MainPage.DisplayActionSheet(
                title,
                cancelButton?.Title,
                destructionButton?.Title,
                buttons.Select(b => b.Title).ToArray());

            ActionSheetButton chosenButton;
            // A null result, from a dismissed sheet, counts as cancel. Titles are tried in the
            // order cancel, destruction, extras, so when two buttons share a title the earlier one
            // wins.
            if (result == null || result == cancelButton?.Title)
            {
                chosenButton = cancelButton;
            }
            else if (result == destructionButton?.Title)
            {
                chosenButton = destructionButton;
            }
            else
            {
                // Among the extras, the first button with a matching title is chosen; a title that
                // matches none leaves chosenButton null, and no action runs.
                chosenButton = buttons.FirstOrDefault(b => b.Title == result);
            }

            chosenButton?.Action?.Invoke();
        }
    }
}
