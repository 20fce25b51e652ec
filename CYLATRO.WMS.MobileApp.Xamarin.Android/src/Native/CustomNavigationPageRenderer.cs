/*
 * Adapts the Android navigation page to the shared toolbar: its navigation button either toggles
 * the side menu or requests a back step, and on search pages one toolbar item becomes an inline
 * search box. Handlers are attached to the activity's toolbar each time this view is attached to a
 * window and removed on dispose, because the toolbar belongs to the activity rather than to this
 * renderer. UpdateMenu runs whenever the toolbar gains a child view and pairs native menu items
 * with the page's toolbar items in priority order. UpdateMenuItemIcon then builds the search view
 * and tints the icons, and typed text flows through OnSubmitTextListener into the page's
 * SearchPageViewModel.
 */
using System;
using System.Linq;
using AndroidX.AppCompat.Widget;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Xamarin.Forms.Internals;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CYLATRO.WMS.MobileApp.Xamarin.CustomNavigationPage), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.CustomNavigationPageRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Graphics;
    using global::Android.Views;
    using global::Android.Views.InputMethods;
    using global::Android.Widget;
    using global::Xamarin.Forms.Platform.Android;
    using global::Xamarin.Forms.Platform.Android.AppCompat;
    using Platform = global::Xamarin.Forms.Platform.Android.Platform;
    using View = global::Android.Views.View;
    using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
    using SearchView = AndroidX.AppCompat.Widget.SearchView;
    using ViewModelContentPage = CYLATRO.WMS.MobileApp.Xamarin.Pages.ViewModelContentPage;
    using global::Xamarin.Forms;
    using CYLATRO.MobileApp.Shared.Core;

    public class CustomNavigationPageRenderer : NavigationPageRenderer
    {
        private IServiceProvider _serviceProvider;
        /// <summary>
        /// Resolved from the shared provider on first use and cached for the renderer's lifetime.
        /// </summary>
        private IServiceProvider ServiceProvider => _serviceProvider ?? (_serviceProvider = CYLATRO.MobileApp.Shared.Xamarin.ServiceProvider.Instance);

        public CustomNavigationPageRenderer(Context context)
            : base(context)
        {
            // Toolbar handlers are wired on attach by SetToolbarNavigationClickAction, not in the
            // constructor.
            ViewAttachedToWindow += OnViewAttachedToWindow;
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached only from a toolbar that can still be found in a
            // FormsAppCompatActivity; otherwise they are left as they are.
            if (disposing &&
                Context is FormsAppCompatActivity activity &&
                activity.FindViewById<Toolbar>(Resource.Id.toolbar) is { } toolbar)
            {
                toolbar.NavigationClick -= OnToolbarNavigationClick;
                toolbar.ChildViewAdded -= this.UpdateMenu;
            }

            base.Dispose(disposing);
            // Unsubscribed after base disposal, so a later attach event no longer rewires the
            // toolbar.
            ViewAttachedToWindow -= OnViewAttachedToWindow;
        }

        private void OnViewAttachedToWindow(object sender, ViewAttachedToWindowEventArgs e)
        {
            SetToolbarNavigationClickAction();
        }

        private void SetToolbarNavigationClickAction()
        {
            // Both guards return silently: without an AppCompat Forms activity or a toolbar with
            // that id, nothing is wired.
            if (!(Context is FormsAppCompatActivity activity))
            {
                return;
            }

            if (!(activity.FindViewById<Toolbar>(Resource.Id.toolbar) is { } toolbar))
            {
                return;
            }

            // Removing the handlers first keeps them from being attached twice to the same
            // toolbar.
            toolbar.NavigationClick -= OnToolbarNavigationClick;
            toolbar.NavigationClick += OnToolbarNavigationClick;
            toolbar.ChildViewAdded -= this.UpdateMenu;
            toolbar.ChildViewAdded += this.UpdateMenu;
        }

        private void OnToolbarNavigationClick(object sender, EventArgs e)
        {
            // A stack of one page or none has nothing to go back to, so the button toggles the
            // menu. For example, the root page alone gives Count 1 and toggles, while a pushed
            // detail page gives 2 and asks the application controller to go back. Either service
            // may be missing, which turns the click into a no-op.
            if (!(Element is { } element) ||
                element.Pages.Count() <= 1)
            {
                ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>()?.ToggleMenu();
                return;
            }

            ServiceProvider.GetInstanceOrNull<CYLATRO.WMS.MobileApp.Core.IApplicationController>()?.HandleGoBackRequest();
        }

        private void UpdateMenu(object sender, ViewGroup.ChildViewAddedEventArgs e)
        {
            // Icons are adjusted only when the current page's view model is a SearchPageViewModel
            // with IsSearchBoxVisilble false and the toolbar has a menu.
            if (!(Element?.CurrentPage is ViewModelContentPage viewModelContentPage) ||
                !(viewModelContentPage.CoreViewModel is SearchPageViewModel searchPageViewModel) ||
                searchPageViewModel.IsSearchBoxVisilble ||
                !(FindViewById<Toolbar>(Resource.Id.toolbar)?.Menu is { } menu))
            {
                return;
            }

            var size = menu.Size();
            // Sorted by Priority to line up with the native menu order, because menu items and
            // toolbar items are paired by index.
            var toolbarItems = viewModelContentPage.ToolbarItems.OrderBy(i => i.Priority).ToList();

            // A count mismatch makes index pairing unreliable, so nothing changes; for example,
            // three toolbar items against two native items skips the update.
            if (toolbarItems.Count != size)
            {
                return;
            }

            for (var index = 0; index < size; index++)
            {
                var menuItem = menu.GetItem(index);
                var toolbarItem = toolbarItems.ElementAt(index);
                // Example: priorities 5, 1 and 3 sort to 1, 3, 5, so the third native item pairs
                // with the priority 5 item and becomes the search field.
                this.UpdateMenuItemIcon(searchPageViewModel, menuItem, toolbarItem);
            }
        }

        private void UpdateMenuItemIcon(SearchPageViewModel searchPageViewModel, IMenuItem menuItem, ToolbarItem toolbarItem)
        {
            // The bar text color tints every icon, so the icons match the title text.
            var tintColor = global::Xamarin.Forms.Platform.Android.ColorExtensions.ToAndroid(Element.BarTextColor);

            // Priority 5 marks the search item. The ActionView check keeps repeated child-added
            // events from building a second search view for the same menu item.
            if (toolbarItem.Priority == 5 && menuItem.ActionView == null)
            {
                // InputType 0 is Android's null input type, and MaxWidth int.MaxValue lets the
                // expanded field take the whole toolbar width.
                var searchView = new SearchView(Context)
                {
                    QueryHint = searchPageViewModel.PlaceholderText,
                    ImeOptions = (int)ImeAction.Search,
                    InputType = 0,
                    MaxWidth = int.MaxValue,
                };

                // The listener holds the current page's view model, the same one checked in
                // UpdateMenu, and the search view, so it can clear focus after a submit.
                searchView.SetOnQueryTextListener(new OnSubmitTextListener((Element.CurrentPage as ViewModelContentPage)?.CoreViewModel as SearchPageViewModel, searchView));

                if (searchView.FindViewById<TextView>(Resource.Id.search_src_text) is { } searchTextView)
                {
                    searchTextView.TextSize = 14f;
                    searchTextView.Background = AndroidX.Core.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.underline);
                    // The handler is removed before it is added, so the keyboard handler is never
                    // attached twice.
                    searchTextView.FocusChange -= ShowKeyboardOnFocus;
                    searchTextView.FocusChange += ShowKeyboardOnFocus;
                }

                if (searchView.FindViewById<ImageView>(Resource.Id.search_mag_icon) is { } magnifierIcon)
                {
                    magnifierIcon.SetColorFilter(tintColor);
                }

                if (searchView.FindViewById<ImageView>(Resource.Id.search_close_btn) is { } closeIcon)
                {
                    closeIcon.SetColorFilter(tintColor);
                }

                menuItem.SetIcon(Resource.Drawable.abc_ic_search_api_material);
                menuItem.SetActionView(searchView);
                // CollapseActionView shows the search icon in the bar and expands it into the
                // search view when tapped.
                menuItem.SetShowAsAction(ShowAsAction.Always | ShowAsAction.CollapseActionView);
            }

            // Runs for every paired item, so non-search icons get the same SrcAtop tint, which
            // paints the color over the icon's opaque pixels.
            if (menuItem.Icon != null)
            {
                PorterDuff.Mode tintMode = PorterDuff.Mode.SrcAtop;
                if (tintMode != null)
                {
                    menuItem.Icon.SetColorFilter(tintColor, tintMode);
                }
            }
        }

        private void ShowKeyboardOnFocus(object sender, View.FocusChangeEventArgs focusChangeEventArgs)
        {
            // The keyboard appears only when focus is gained; losing focus, or having no input
            // method service, does nothing.
            if (!focusChangeEventArgs.HasFocus ||
                !(Context?.GetSystemService(Context.InputMethodService) is InputMethodManager manager))
            {
                return;
            }

            manager.ShowSoftInput(sender as View, ShowFlags.Implicit);
        }

        /// <summary>
        /// Bridges SearchView text events to the view model. Returning false when there is no view
        /// model lets SearchView apply its default handling.
        /// </summary>
        private class OnSubmitTextListener : Java.Lang.Object, SearchView.IOnQueryTextListener
        {
            private readonly SearchPageViewModel _searchPageViewModel;
            private readonly SearchView _searchView;

            public OnSubmitTextListener(SearchPageViewModel searchPageViewModel, SearchView searchView)
            {
                _searchPageViewModel = searchPageViewModel;
                _searchView = searchView;
            }

            public bool OnQueryTextChange(string newText)
            {
                if (!(_searchPageViewModel is { } searchPageViewModel))
                {
                    return false;
                }

                // Every keystroke updates SearchText, so the view model already holds the text
                // before any submit.
                searchPageViewModel.SearchText = newText;
                return true;
            }

            public bool OnQueryTextSubmit(string newText)
            {
                if (!(_searchPageViewModel is { } searchPageViewModel))
                {
                    return false;
                }

                searchPageViewModel.SearchText = newText;
                // SearchText is set before the submit command runs, so the command sees the
                // submitted text; focus is then removed from the search view.
                searchPageViewModel.SubmitSearchCommand?.ExecuteIfCan();

                _searchView?.ClearFocus();

                return true;
            }
        }
    }
}
