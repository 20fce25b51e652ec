/*
 * Drives an Android contextual action bar from the shared ContextActionModeBase singleton. On
 * creation it subscribes to that singleton's finish and menu-changed events, tints the status bar
 * when there are action items, and adds one menu entry per item, using the item's list index as
 * its menu id. A click maps the id back to the same list, runs the enabled item's command with the
 * selected binding context and ends the mode. Icons load asynchronously and are attached when
 * ready.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Java.Lang;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ActionMode = Android.Views.ActionMode;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;
public class ContextActionMode : Java.Lang.Object, ActionMode.ICallback
{
    /// <summary>
    /// Colors are looked up by resource name at run time; a failed lookup gives 0 and a null
    /// activity gives null, both of which fail the &gt; 0 test and leave the status bar untouched.
    /// true picks the action-mode color, false the primary dark one.
    /// </summary>
    private static void SetStatusBar(bool isActionMode)
    {
        if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
        {
            MainActivity? mainActivity = MainApplication.Instance.CurrentMainActivity;
            int? iconActionModeColorID = mainActivity?.Resources?.GetIdentifier("actionModeDark", "color", mainActivity.PackageName);
            int? statusBarColorID = mainActivity?.Resources?.GetIdentifier("colorPrimaryDark", "color", mainActivity.PackageName);

            if (iconActionModeColorID > 0 && statusBarColorID > 0)
            {
                global::Android.Graphics.Color statusBarColor;

                // From API 23 GetColor takes the activity theme so themed colors resolve.
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    statusBarColor = mainActivity!.Resources!.GetColor(isActionMode ? iconActionModeColorID!.Value : statusBarColorID!.Value, mainActivity.Theme);
                }
                else
                {
                    statusBarColor = mainActivity!.Resources!.GetColor(isActionMode ? iconActionModeColorID!.Value : statusBarColorID!.Value);
                }

                mainActivity.Window?.SetStatusBarColor(statusBarColor);
            }
        }
    }

    /// <summary>
    /// Clears and rebuilds the menu whenever the action items change, so menu ids stay equal to
    /// current list indexes, which OnActionItemClicked relies on.
    /// </summary>
    private void ChangeMenu(IMenu menu)
    {
        menu.Clear();
        List<MenuItem> actionItems = ContextActionModeBase.Instance.GetActionItems();

        if (actionItems?.Count > 0)
        {
            for (int i = 0; i < actionItems.Count; i++)
            {
                MenuItem menuItem = actionItems[i];
                IMenuItem? item = menu.Add(0, i, 0, menuItem.Text);
                item?.SetEnabled(menuItem.IsEnabled);

                item?.SetTitleOrContentDescription(menuItem);

                // Not awaited: the entry appears with its text at once and gains its icon when
                // loading finishes.
                SetIconAsync(menuItem.IconImageSource, item!).FireAndForget();
            }
        }
    }

    private void AddMenuItem(IMenu menu, List<MenuItem> actionItems, int index)
    {
        MenuItem actionItem = actionItems[index];
        IMenuItem? menuItem = menu.Add(0, index, 0, actionItem.Text);
        menuItem?.SetEnabled(actionItem.IsEnabled);

        menuItem?.SetTitleOrContentDescription(actionItem);
        SetIconAsync(actionItem.IconImageSource, menuItem!).FireAndForget();
    }

    /// <summary>
    /// A null image source leaves the entry without an icon.
    /// </summary>
    private async Task SetIconAsync(ImageSource imageSource, IMenuItem menuItem)
    {
        BitmapDrawable? drawable = await imageSource.GetAndroidImageAsync();

        if (drawable != null)
        {
            menuItem.SetIcon(drawable);
        }
    }

    public bool OnActionItemClicked(ActionMode? mode, IMenuItem? item)
    {
        List<MenuItem> actionItems = ContextActionModeBase.Instance.GetActionItems();

        // The id is checked against the current list, so an id past its end, or a null list,
        // returns false.
        if (item != null &&
            item.ItemId >= 0 &&
            item.ItemId < actionItems?.Count)
        {
            MenuItem androidMenuItem = actionItems[item.ItemId];

            if (androidMenuItem.IsEnabled)
            {
                androidMenuItem.Command?.Execute(ContextActionModeBase.Instance.SelectedBindingContext);
                // Finishing after the command makes one tap run one action and close the bar; a
                // disabled item falls through to false and leaves the click unhandled.
                mode?.Finish();

                return true;
            }
        }

        return false;
    }

    public bool OnCreateActionMode(ActionMode? mode, IMenu? menu)
    {
        mode?.Do(x => ContextActionModeBase.Instance.OnFinish += x.Finish);
        // Later menu changes from shared code rebuild this same menu through ChangeMenu.
        ContextActionModeBase.Instance.OnMenuChanged += () => ChangeMenu(menu!);
        List<MenuItem> actionItems = ContextActionModeBase.Instance.GetActionItems();

        if (actionItems?.Count > 0)
        {
            SetStatusBar(true);

            for (int i = 0; i < actionItems.Count; i++)
            {
                AddMenuItem(menu!, actionItems, i);
            }
        }

        return true;
    }

    /// <summary>
    /// Returning false tells Android nothing was changed here; menu updates go through ChangeMenu
    /// instead.
    /// </summary>
    public bool OnPrepareActionMode(ActionMode? mode, IMenu? menu)
    {
        return false;
    }
}
